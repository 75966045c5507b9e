using System;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

/// <summary>
/// Error page; it is built to render even when the session or resources are unavailable.
/// </summary>
public class Page500 : BasePageExtended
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
                ErrorTitle = "500";
                ErrorMessage = "Ocorreu um erro inesperado";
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
            this.ErrorTitle = "500";
            this.ErrorMessage = Resx.AnUnexpectedErrorOccurred;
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
