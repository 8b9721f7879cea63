<%@ WebService Language="C#" Class="Belvidex.Applications.Crm.Api.Social.HigherLogic.RefreshService" %>
