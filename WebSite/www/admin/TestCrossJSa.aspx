<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebSite.admin.TestCrossJSa" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>TestCrossJSa</title></head>
<body></body>
</html>
