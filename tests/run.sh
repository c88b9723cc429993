#!/bin/bash
# Starts a copy of the checkout with start.sh and checks both downloads and both alerts over HTTP.
root=$(cd "$(dirname "$0")/.." && pwd)
tmp=$(mktemp -d)
cp -r "$root/." "$tmp"
cd "$tmp/src"
rm -f App_Data/SysBase.db
sqlite3 App_Data/SysBase.db ".read App_Data/schema.sql" "insert into bscDataBill values (1, 'main.xls'), (3, 'gone.xls');
  insert into bscChildTables values (1, 'T0', 'main.xls'), (1, 'T1', 'detail.xls');"
mkdir -p Files/Excel/ExcelTemplate
head -c 5000 /dev/urandom > Files/Excel/ExcelTemplate/main.xls
head -c 3000 /dev/urandom > Files/Excel/ExcelTemplate/detail.xls
set -m
../start.sh > ../start.log 2>&1 &
trap "kill -- -$!; rm -rf '$tmp'" EXIT
url="http://127.0.0.1:8080/ExcelTemplateDownload.aspx?iFormID="
for i in $(seq 60); do curl -sf -o /dev/null "$url" && break; sleep 1; done

sends() {
    curl -s -D headers -o body "$url$1" && grep -q "Content-Disposition: attachment;filename=$2" headers &&
        cmp -s body "Files/Excel/ExcelTemplate/$2"
}
alerts() {
    curl -s "$url$1" | grep -q "alert('$2')"
}
pass=0 fail=0
ok() {
    if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "failed: $*"; fi
}
ok sends 1 main.xls
ok sends "1&isDetail=1&tableName=T1" detail.xls
ok alerts 2 尚未上传模板！
ok alerts 3 模板文件不存在！
echo "$pass passed, $fail failed"
[ $fail = 0 ]
