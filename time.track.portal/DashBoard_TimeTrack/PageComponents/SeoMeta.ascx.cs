/*
 * Writes the page head's meta, Open Graph, Twitter and link tags into the phMeta placeholder as
 * literal markup on each load. Page_Load reads the logic object from session and picks the brand.
 * It derives title, description and keywords from the public properties, falling back to defaults,
 * and builds canonical and image URLs from the current request. It then calls the small Add*
 * helpers in a fixed order; each one encodes its values and appends one element. Nothing is
 * written when the session holds no logic object, and the title is applied through Page.Title
 * rather than a meta element.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using TimeLogic;

namespace DashBoard_TimeTrack.PageComponents
{
    public partial class SeoMeta : System.Web.UI.UserControl
    {
        /// <summary>
        /// Container for every generated tag; the helpers append to it in call order, so the
        /// rendered head follows the order of calls in Page_Load.
        /// </summary>
        protected PlaceHolder phMeta;
        /// <summary>
        /// Título da página (Open Graph/Twitter 'og:title'/'twitter:title')
        /// </summary>
        public string MetaTitle { get; set; }

        /// <summary>
        /// Descrição (Open Graph/Twitter 'og:description'/'twitter:description')
        /// </summary>
        public string MetaDescription { get; set; }

        /// <summary>
        /// Palavras-chave (meta 'keywords')
        /// </summary>
        public string MetaKeywords { get; set; }

        /// <summary>
        /// Robôs de indexação (ex: 'index,follow')
        /// </summary>
        public string Robots { get; set; } = "index,follow";

        /// <summary>
        /// URL canônica
        /// </summary>
        public string CanonicalUrl { get; set; }

        /// <summary>
        /// Imagem para Open Graph
        /// </summary>
        public string OgImage { get; set; }

        /// <summary>
        /// Handle do Twitter, para 'twitter:site'
        /// </summary>
        public string TwitterHandle { get; set; } = "@dalbevia";

        /// <summary>
        /// Reads the logic object stored in session under "timeTrackLogic". A missing page gives
        /// null through the null-conditional. A session that can't be read, or a value that doesn't
        /// cast, is swallowed and also gives null.
        /// </summary>
        private TimeLogic.TimeTrack TimeTrackLogic
        {
            get
            {
                try
                {
                    return (TimeLogic.TimeTrack)Page?.Session["timeTrackLogic"];
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Identifica a marca/branding do portal baseado no `TimeTrackLogic`.
        /// Retorna true se o portal estiver em modo "Access Brand", false caso contrário.
        /// </summary>
        private bool IsAccessBrand()
        {
            // Checks are tried in order and the first match wins: the session flag, then query
            // "brand=access" (any case), then a host containing "access", then a path containing
            // "DashboardAccess.aspx". Page_Load calls this only after the session object was found
            // non-null, so on that path the session flag decides.
            try
            {
                if (TimeTrackLogic != null)
                {
                    return TimeTrackLogic.AccessBrand;
                }

                // Reached only when no session logic object exists; the result then rests on the
                // raw request alone.
                var req = HttpContext.Current?.Request;
                if (req == null) return false;

                var brandQuery = req.QueryString["brand"];
                if (!string.IsNullOrEmpty(brandQuery) && brandQuery.Equals("access", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                var host = req.Url?.Host ?? string.Empty;
                if (host.IndexOf("access", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }

                var path = req.Url?.AbsolutePath ?? string.Empty;
                if (path.IndexOf("DashboardAccess.aspx", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            catch
            {
                // silencioso: se algo falhar, assumimos padrão
            }

            // Also the result when any check throws, so an error is treated as the default brand.
            return false;
        }

        /// <summary>
        /// Title example: MetaTitle blank, Page.Title "Users", FooterApplication "X" gives "Users -
        /// Portal X". With the access brand it gives "Users - Portal access.track". With no page
        /// title it gives just "Portal X".
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Tags are written on every request, postbacks included; without a session logic object
            // nothing is emitted, because the portal name needs FooterApplication.
            if (TimeTrackLogic == null) return;

            bool isAccess = IsAccessBrand();
            var appNamePortal = isAccess ? "Portal access.track" : "Portal " + TimeTrackLogic.FooterApplication;
            var finalTitle = !string.IsNullOrWhiteSpace(MetaTitle)
                ? MetaTitle
                : (!string.IsNullOrWhiteSpace(Page.Title)
                    ? Page.Title + " - " + appNamePortal
                    : appNamePortal);

            var finalDescription = !string.IsNullOrWhiteSpace(MetaDescription)
                ? MetaDescription
                : GenerateFallbackDescription();

            var finalKeywords = !string.IsNullOrWhiteSpace(MetaKeywords)
                ? MetaKeywords
                : GenerateFallbackKeywords();

            var canonical = BuildCanonicalUrl();
            var ogImage = ResolveOgImage();

            AddMetaCharset();
            AddMetaHttpEquiv("X-UA-Compatible", "IE=edge");
            AddMetaName("viewport", "width=device-width, initial-scale=1.0");
            AddMetaName("apple-mobile-web-app-capable", "yes");
            AddMetaName("mobile-web-app-capable", "yes");

            // Sets Page.Title to the composed title rather than emitting a tag, so the page's own
            // title is replaced by this value for the rest of the request.
            AddMetaTag("title", finalTitle);
            AddMetaName("description", finalDescription);
            AddMetaName("keywords", finalKeywords);
            // A blank Robots property falls back to the same "index,follow" used as its initial
            // value.
            AddMetaName("robots", string.IsNullOrWhiteSpace(Robots) ? "index,follow" : Robots);

            AddLinkRel("canonical", canonical);

            AddMetaProperty("og:title", finalTitle);
            AddMetaProperty("og:description", finalDescription);
            AddMetaProperty("og:type", "website");
            AddMetaProperty("og:url", canonical);
            // ResolveOgImage returns null when it fails, and then both image tags are left out.
            if (!string.IsNullOrWhiteSpace(ogImage))
            {
                AddMetaProperty("og:image", ogImage);
            }

            AddMetaName("twitter:card", "summary_large_image");
            AddMetaName("twitter:site", TwitterHandle);
            AddMetaName("twitter:title", finalTitle);
            AddMetaName("twitter:description", finalDescription);
            if (!string.IsNullOrWhiteSpace(ogImage))
            {
                AddMetaName("twitter:image", ogImage);
            }

            var faviconUrl = ResolveBrandFavicon(isAccess);
            AddLinkRelWithType("icon", faviconUrl, "image/x-icon");
            AddLinkRelWithType("shortcut icon", faviconUrl, "image/x-icon");

            var uri = new Uri(canonical);
            var sitemap = new Uri(uri, "/sitemap.xml").ToString();
            AddLinkRelWithType("sitemap", sitemap, "application/xml");
        }

        /// <summary>
        /// Resolve o favicon do portal (favicon.ico).
        /// </summary>
        private string ResolveBrandFavicon(bool isAccess)
        {
            // The access icon is used only when the file is present on disk. When it is absent, or
            // MapPath or the file check throws, control falls through to the default icon.
            try
            {
                // Quando o portal estiver em modo Access Brand, tentamos usar um ícone dedicado
                if (isAccess)
                {
                    var accessIconVirtual = "~/favicon_access.ico";
                    var accessIconPath = Server.MapPath(accessIconVirtual);
                    if (System.IO.File.Exists(accessIconPath))
                    {
                        return ResolveUrl(accessIconVirtual);
                    }
                }
            }
            catch
            {
            }

            // Fallback padrão
            return ResolveUrl("~/favicon.ico");
        }

        /// <summary>
        /// Takes the last path segment and strips ".aspx", matched case-sensitively.
        /// "/Settings/Users.aspx" gives "Users - Time and attendance management portal.", while a
        /// path ending in "/" yields an empty name and so "Portal - ...".
        /// </summary>
        private string GenerateFallbackDescription()
        {
            try
            {
                var pageName = Request.Url.AbsolutePath;
                var name = pageName.Substring(pageName.LastIndexOf('/') + 1).Replace(".aspx", string.Empty);
                if (string.IsNullOrWhiteSpace(name)) name = "Portal";
                return name + " - Time and attendance management portal.";
            }
            catch
            {
                return "Time and attendance management portal.";
            }
        }

        private string GenerateFallbackKeywords()
        {
            return "time track, attendance, schedules, vacations, absences, devices, reports, telework";
        }

        private string BuildCanonicalUrl()
        {
            try
            {
                var uri = Request.Url;
                var basePath = uri.Scheme + "://" + uri.Authority; // ex: https://dominio
                var path = uri.AbsolutePath; // ex: /DashboardAccess.aspx
                return basePath + path;
            }
            catch
            {
                // Fallback keeps the full URL with query, or an empty string when there is no URL.
                return Request.Url?.AbsoluteUri ?? string.Empty;
            }
        }

        /// <summary>
        /// ResolveUrl gives an application-rooted path, so prefixing scheme and authority makes it
        /// absolute, as Open Graph and Twitter image tags take a full URL.
        /// </summary>
        private string ResolveOgImage()
        {
            try
            {
                var relative = ResolveUrl("~/Content/Images/svg/login/background_dashboard_timetrack.png");
                var baseUri = Request.Url.Scheme + "://" + Request.Url.Authority;
                return baseUri + relative;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Handles only the "title" name, and writes no element into phMeta.
        /// </summary>
        private void AddMetaTag(string tagName, string content)
        {
            // Se informado 'title', setar Page.Title corretamente em vez de criar uma tag meta inválida
            if (string.Equals(tagName, "title", StringComparison.OrdinalIgnoreCase))
            {
                Page.Title = content;
                return;
            }
        }

        /// <summary>
        /// Blank content adds nothing. Both attribute values are HTML-attribute-encoded so quotes
        /// or angle brackets in titles or descriptions can't break the markup.
        /// </summary>
        private void AddMetaName(string name, string content)
        {
            if (string.IsNullOrWhiteSpace(content)) return;
            var literal = new LiteralControl("<meta name=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        private void AddMetaHttpEquiv(string httpEquiv, string content)
        {
            if (string.IsNullOrWhiteSpace(content)) return;
            var literal = new LiteralControl("<meta http-equiv=\"" + HttpUtility.HtmlAttributeEncode(httpEquiv) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        /// <summary>
        /// Written unconditionally with a fixed UTF-8 value, so it has no encoding step.
        /// </summary>
        private void AddMetaCharset()
        {
            var literal = new LiteralControl("<meta charset=\"UTF-8\" />\n");
            phMeta.Controls.Add(literal);
        }

        private void AddMetaProperty(string property, string content)
        {
            if (string.IsNullOrWhiteSpace(content)) return;
            var literal = new LiteralControl("<meta property=\"" + HttpUtility.HtmlAttributeEncode(property) + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        /// <summary>
        /// Skips a blank href, so a failed canonical URL produces no link element.
        /// </summary>
        private void AddLinkRel(string rel, string href)
        {
            if (string.IsNullOrWhiteSpace(href)) return;
            var literal = new LiteralControl("<link rel=\"" + HttpUtility.HtmlAttributeEncode(rel) + "\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        private void AddLinkRelWithType(string rel, string href, string type)
        {
            if (string.IsNullOrWhiteSpace(href)) return;
            var literal = new LiteralControl("<link rel=\"" + HttpUtility.HtmlAttributeEncode(rel) + "\" href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\" type=\"" + HttpUtility.HtmlAttributeEncode(type) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        /// <summary>
        /// Adiciona uma folha de estilo CSS ao cabeçalho da página.
        /// </summary>
        private void AddStylesheet(string href)
        {
            // Resolves "~/..." paths to client URLs before encoding; an already absolute or
            // root-relative href passes through ResolveUrl unchanged.
            if (string.IsNullOrWhiteSpace(href)) return;
            // Resolver URL relativa como '~/Content/...' para URL do cliente antes de embutir
            var resolved = ResolveUrl(href);
            var literal = new LiteralControl("<link rel=\"stylesheet\" href=\"" + HttpUtility.HtmlAttributeEncode(resolved) + "\" />\n");
            phMeta.Controls.Add(literal);
        }

        /// <summary>
        /// Registra dinamicamente um CSS no cliente via JavaScript
        /// </summary>
        private void RegisterBrandCssClient(string href)
        {
            // Resolver URL relativa para URL do cliente
            var resolved = ResolveUrl(href);

            // Cria bloco JS que injeta o <link> no head do documento
            var scriptKey = "brand_access_css";
            // The fixed key means only one stylesheet script is registered per page, so a second
            // call with another href is ignored.
            if (!Page.ClientScript.IsStartupScriptRegistered(scriptKey))
            {
                // The href is JavaScript-string-encoded because it sits inside a single-quoted
                // literal; the wrapper function keeps the variable out of global scope.
                var js = "(function(){" +
                         "var l=document.createElement('link');" +
                         "l.rel='stylesheet';" +
                         "l.href='" + HttpUtility.JavaScriptStringEncode(resolved) + "';" +
                         "document.head.appendChild(l);" +
                         "})();";

                Page.ClientScript.RegisterStartupScript(GetType(), scriptKey, js, addScriptTags: true);
            }
        }

    }
}
