<%@ Page Language="C#" Inherits="Belvidex.Applications.Crm.Api.Ping" %>
