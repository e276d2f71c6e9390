<%@ WebService Language="C#" Class="Acomba_wrapper.AcombaWebService" %>
