<%@ Page Language="C#" AutoEventWireup="true" Inherits="Common_DashboardStack" MasterPageFile="~/Site.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="widgets">
                <% if (showWidgetNews) { %><section class="widget"><h2><%= titleNews %></h2><div id="newsDiv" runat="server"></div></section><% } %>
                <% if (showWidgetMonthResume) { %><section class="widget" data-method="GetMonthlyResumeData" data-args='{"selectedDateResumeMonth":"<%= DateTime.Today.ToString("yyyy-MM-dd") %>"}'><h2><%= titleMonthlyResume %></h2><div class="data"><%= textLoading %></div></section><% } %>
                <% if (showWidgetWeekSchedule) { %><section class="widget" data-method="GetWeeklyReportData" data-args='{"selectedWeekWeeklyReport":"","selectedYearWeeklyReport":""}'><h2><%= titleWeeklySchedule %></h2><div class="data"><%= textLoading %></div></section><% } %>
                <% if (showWidgetVacations) { %><section class="widget" data-method="GetVacationData" data-args='{"selectedYearVacation":"<%= DateTime.Today.Year %>"}'><h2><%= titleVacation %></h2><div class="data"><%= textLoading %></div></section><% } %>
                <% if (showWidgetPerformance) { %><section class="widget" data-method="GetPerformanceIndicatorsData" data-args='{"selectedDatePerformanceIndicators":"<%= DateTime.Today.ToString("yyyy-MM-dd") %>","selectedYearPerformanceChart":"<%= DateTime.Today.Year %>"}'><h2><%= titlePerformanceIndicators %></h2><div class="data"><%= textLoading %></div></section><% } %>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
    <script>
        // Fills each widget from its page method (JSON) as a plain table.
        document.querySelectorAll('.widget[data-method]').forEach(function (w) {
            fetch(location.pathname + '/' + w.dataset.method, { method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: w.dataset.args })
                .then(function (r) { return r.json(); })
                .then(function (r) {
                    var d = r.d, rows = Array.isArray(d) ? d : (d.vacations || []);
                    var t = '<table>' + rows.map(function (x) { return '<tr>' + Object.keys(x).map(function (k) { return '<td>' + (x[k] === null ? '' : x[k]) + '</td>'; }).join('') + '</tr>'; }).join('') + '</table>';
                    w.querySelector('.data').innerHTML = rows.length ? t : '<%= textNoData %>';
                })
                .catch(function () { w.querySelector('.data').innerHTML = '<%= textNoData %>'; });
        });
    </script>
</asp:Content>
