<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.backstage.right1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>right1</title></head>
<body>
</body>
</html>
