<%@ Page Language="C#" CodeFile="ExcelTemplateDownload.aspx.cs" Inherits="Base_FileUpload_ExcelTemplateDownload" %>
<html>
<body>
    <form runat="server"></form>
</body>
</html>
