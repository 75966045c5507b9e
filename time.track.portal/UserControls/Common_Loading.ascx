<%@ Control Language="C#" AutoEventWireup="true" Inherits="Common_Loading" %>
<div id="<%= ClientID %>" class="loading" style="display:none"><%= time.track.resources.Resources.Localization.Resx.Loading %></div>
<script>
    (function () {
        // Shown while the page posts back (full or UpdatePanel), hidden when an UpdatePanel request ends.
        var el = document.getElementById('<%= ClientID %>');
        document.addEventListener('submit', function () { el.style.display = ''; });
        if (window.Sys && Sys.WebForms) {
            var prm = Sys.WebForms.PageRequestManager.getInstance();
            prm.add_beginRequest(function () { el.style.display = ''; });
            prm.add_endRequest(function () { el.style.display = 'none'; });
        }
    })();
</script>
