<%@ Control Language="C#" AutoEventWireup="true" Inherits="GenericExport" %>
<dx:ASPxButton ID="ButtonExcel" runat="server" OnClick="ButtonExcel_Click" />
<dx:ASPxButton ID="ButtonPdf" runat="server" OnClick="ButtonPdf_Click" />
<dx:ASPxGridViewExporter ID="Exporter" runat="server" />
