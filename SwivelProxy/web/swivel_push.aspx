<%@ Page Language="C#" Inherits="com.cydalix.authprovider.SwivelPush" %>
