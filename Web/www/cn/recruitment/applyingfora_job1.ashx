<%@ WebHandler Language="C#" Class="Web.cn.recruitment.applyingfora_job1" %>
