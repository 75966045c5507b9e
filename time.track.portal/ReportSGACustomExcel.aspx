<%@ Page Language="C#" AutoEventWireup="true" Inherits="ReportSGACustomExcel" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <h1><dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" /></h1>
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" /> <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonGenerate" runat="server" Text="OK" OnClick="ASPxButtonConsult_Click" />
    <asp:ImageButton ID="ImageButtonXLS" runat="server" AlternateText="XLS" OnClick="ImageButtonXLS_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Caption="MEC" />
            <dx:GridViewDataTextColumn FieldName="card" Caption="Cartão" />
            <dx:GridViewDataTextColumn FieldName="name" Caption="Nome" />
            <dx:GridViewDataTextColumn FieldName="area" Caption="Área" />
            <dx:GridViewDataDateColumn FieldName="date" Caption="Data" />
            <dx:GridViewDataTextColumn FieldName="entry" Caption="Entrada" />
            <dx:GridViewDataTextColumn FieldName="exit" Caption="Saída" />
            <dx:GridViewDataTextColumn FieldName="justification" Caption="JUSTIFICAÇÃO" />
            <dx:GridViewDataTextColumn FieldName="fr" Caption="FR" />
            <dx:GridViewDataTextColumn FieldName="vacations" Caption="FÉRIAS" />
            <dx:GridViewDataTextColumn FieldName="proc" Caption="PROC" />
            <dx:GridViewDataTextColumn FieldName="schedule" Caption="TURNO" />
            <dx:GridViewDataTextColumn FieldName="scheduleEntry" Caption="ENTRADA" />
            <dx:GridViewDataTextColumn FieldName="scheduleExit" Caption="SAIDA" />
            <dx:GridViewDataTextColumn FieldName="scheduleBreak" Caption="ALMOÇO" />
            <dx:GridViewDataTextColumn FieldName="scheduleHours" Caption="HORAS_DIA" />
        </Columns>
    </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
