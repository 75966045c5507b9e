using System;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

/// <summary>
/// Not-found page; its public properties are read by the markup to fill the title, message and
/// return button.
/// </summary>
public class Page404 : BasePageExtended
{
    public string ErrorTitle { get; set; }
    public string ErrorMessage { get; set; }
    public string ButtonText { get; set; }
    public string ReturnUrl { get; set; }

    private void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Fixed text is set before the localized lookup, so it remains if reading the
            // resources throws.
            if (!IsCallback && !IsPostBack)
            {
                // Definir valores padrão seguros antes de qualquer chamada que possa falhar
                ErrorTitle = "404";
                ErrorMessage = "Página não encontrada";
                ButtonText = "Voltar ao início";
                ReturnUrl = "/";
            }

            loadLanguageResources();
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    private void loadLanguageResources()
    {
        try
        {
            this.ErrorTitle = "404";
            this.ErrorMessage = Resx.PageNotFound;
            this.ButtonText = Resx.BackToHome;
            // Usar safe navigation para evitar erros de null reference
            this.ReturnUrl = TimeTrackLogic?.Logic?.EmployeeDetails?.HomeUrl ?? "/";
        }
        catch (Exception ex)
        {
            // Log sem referenciar o recurso que está a falhar
            Log.Error("Error loading language resources", ex);
        }
    }
}
