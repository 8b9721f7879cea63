<%@ Application Language="C#" Inherits="Belvidex.Applications.Crm.Api.Global" %>
