<%@ Page Language="C#" AutoEventWireup="true" Inherits="time.track_portal.EmployeesDataAssignment.PanelAiSchedule" MasterPageFile="~/Popups.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server"></dx:ASPxDateEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMinConsecutiveWorkDays" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMinConsecutiveWorkDays" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMaxConsecutiveWorkDays" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMaxConsecutiveWorkDays" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelMaxConsecutiveOffDays" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxSpinEdit ID="ASPxSpinEditMaxConsecutiveOffDays" runat="server"></dx:ASPxSpinEdit><br />
            <dx:ASPxLabel ID="ASPxLabelDaysOfWeek" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxListBox ID="ASPxListBoxDaysOfWeek" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="Id"></dx:ASPxListBox><br />
            <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server"></dx:ASPxLabel><br />
            <dx:ASPxListBox ID="ASPxListBoxSchedule" runat="server" SelectionMode="CheckColumn" TextField="Name" ValueField="IdSchedules"></dx:ASPxListBox><br />
            <dx:ASPxButton ID="ButtonSave" runat="server"  OnClick="ButtonSave_Click"></dx:ASPxButton><br />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
