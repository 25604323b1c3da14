<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>PayPal</title></head>
<body>
<p>PayPal支付未完成。</p>
<% if (Session["errorresult"] != null) { %><%= Web.Old_App_Code.Util.BuildResponse(Session["errorresult"] as com.paypal.sdk.util.NVPCodec, "API Error", "Error Detail") %><% } %>
</body>
</html>
