<%@ WebHandler Language="C#" Class="Web.detection_session" %>
