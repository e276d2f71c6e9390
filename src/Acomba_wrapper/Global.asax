<%@ Application Language="C#" Inherits="Acomba_wrapper.Global" %>
