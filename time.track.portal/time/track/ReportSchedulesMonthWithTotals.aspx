<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track.ReportSchedulesMonthWithTotals" MasterPageFile="~/Site.Master" %>
<%@ Register Src="~/UserControls/SelectionTree.ascx" TagPrefix="uc" TagName="SelectionTree" %>
<%@ Register Src="~/UserControls/GenericExport.ascx" TagPrefix="uc" TagName="GenericExport" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <dx:ASPxImage ID="PageHeaderImage" runat="server" /> <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" /> <uc:SelectionTree ID="SelectionTree" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelYear" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" TextField="DisplayName" ValueField="Year" />
        <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" /> <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" TextField="Name" ValueField="Month" />
        <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
        <uc:GenericExport ID="btnExport" runat="server" />
        <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
            <Columns>
                <dx:GridViewDataTextColumn FieldName="Number" />
                <dx:GridViewDataTextColumn FieldName="Name" />
                <dx:GridViewDataTextColumn FieldName="Department" />
                <dx:GridViewDataTextColumn FieldName="Day01" Caption="01" />
                <dx:GridViewDataTextColumn FieldName="Day02" Caption="02" />
                <dx:GridViewDataTextColumn FieldName="Day03" Caption="03" />
                <dx:GridViewDataTextColumn FieldName="Day04" Caption="04" />
                <dx:GridViewDataTextColumn FieldName="Day05" Caption="05" />
                <dx:GridViewDataTextColumn FieldName="Day06" Caption="06" />
                <dx:GridViewDataTextColumn FieldName="Day07" Caption="07" />
                <dx:GridViewDataTextColumn FieldName="Day08" Caption="08" />
                <dx:GridViewDataTextColumn FieldName="Day09" Caption="09" />
                <dx:GridViewDataTextColumn FieldName="Day10" Caption="10" />
                <dx:GridViewDataTextColumn FieldName="Day11" Caption="11" />
                <dx:GridViewDataTextColumn FieldName="Day12" Caption="12" />
                <dx:GridViewDataTextColumn FieldName="Day13" Caption="13" />
                <dx:GridViewDataTextColumn FieldName="Day14" Caption="14" />
                <dx:GridViewDataTextColumn FieldName="Day15" Caption="15" />
                <dx:GridViewDataTextColumn FieldName="Day16" Caption="16" />
                <dx:GridViewDataTextColumn FieldName="Day17" Caption="17" />
                <dx:GridViewDataTextColumn FieldName="Day18" Caption="18" />
                <dx:GridViewDataTextColumn FieldName="Day19" Caption="19" />
                <dx:GridViewDataTextColumn FieldName="Day20" Caption="20" />
                <dx:GridViewDataTextColumn FieldName="Day21" Caption="21" />
                <dx:GridViewDataTextColumn FieldName="Day22" Caption="22" />
                <dx:GridViewDataTextColumn FieldName="Day23" Caption="23" />
                <dx:GridViewDataTextColumn FieldName="Day24" Caption="24" />
                <dx:GridViewDataTextColumn FieldName="Day25" Caption="25" />
                <dx:GridViewDataTextColumn FieldName="Day26" Caption="26" />
                <dx:GridViewDataTextColumn FieldName="Day27" Caption="27" />
                <dx:GridViewDataTextColumn FieldName="Day28" Caption="28" />
                <dx:GridViewDataTextColumn FieldName="Day29" Caption="29" />
                <dx:GridViewDataTextColumn FieldName="Day30" Caption="30" />
                <dx:GridViewDataTextColumn FieldName="Day31" Caption="31" />
                <dx:GridViewDataTextColumn FieldName="NumberSchedules" />
                <dx:GridViewDataTextColumn FieldName="NumberHoursSchedule" />
                <dx:GridViewDataTextColumn FieldName="NumberHoursExpected" />
                <dx:GridViewDataTextColumn FieldName="Vacations" />
                <dx:GridViewDataTextColumn FieldName="Balance" />
            </Columns>
        </dx:ASPxGridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
