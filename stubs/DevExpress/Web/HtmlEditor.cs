// Stand-in for the DevExpress web controls: ASPxHtmlEditor edits its HTML as source text.
using System;
using System.Collections.Specialized;
using System.Web.UI;
using DevExpress.Web;

namespace DevExpress.Web.ASPxHtmlEditor
{
    /// <summary>
    /// A text area with the HTML source; the text travels URI-encoded in a hidden field so the
    /// request validation of the page does not refuse the markup.
    /// </summary>
    public class ASPxHtmlEditor : ASPxWebControl, IPostBackDataHandler
    {
        public string Html { get => VS("Html", ""); set => ViewState["Html"] = value; }

        protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Page?.RegisterRequiresPostBack(this); }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            var s = post[key];
            if (s == null || !IsEnabled) return false;
            Html = Uri.UnescapeDataString(s);
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        protected override void RenderContents(HtmlTextWriter w)
        {
            var field = ClientID + "_v";
            w.Write("<input type=\"hidden\" id=\"" + field + "\" name=\"" + UniqueID + "\" value=\"" + WebHelpers.Enc(Uri.EscapeDataString(Html)) + "\"/>");
            w.Write("<textarea rows=\"12\" style=\"width:100%\" oninput=\"document.getElementById('" + field + "').value=encodeURIComponent(this.value)\">");
            w.WriteEncodedText(Html);
            w.Write("</textarea>");
        }
    }
}
