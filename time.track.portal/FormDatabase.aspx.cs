/*
 * Sets up the database connection the portal uses and stores it in a file in the site root. On the
 * first GET, InitData fills the type list (SQL Server or Cloud), a sorted list of SQL Server
 * instances found on the network, a default login and a default database name, and the session
 * state for the create prompt is reset. cmdLogin_Click validates the fields and tests the server
 * connection. For SQL it either upgrades an existing database whose stored version is older than
 * the assembly version, or creates the database after a second click with the same name. For Cloud
 * it only checks that the client query works. On success the settings are encoded into
 * AppDatabase.txt and the browser goes to the login page.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using time.track.logic;
using System.Data.Sql;
using DevExpress.Web.Data;
using time.track.resources.Resources.Localization;
using static time.track.utils.Shared;

// Aliases

using Resources = time.track.resources.Resources;

public partial class FormDatabase : BasePageExtended
{
    #region Session Vars

    /// <summary>
    /// Atualizar ou nao
    /// </summary>
    public bool confirmCreateDatabase
    {
        // Reset to false on each first GET of the page.
        get { return GetSessionValue<bool>("confirmCreateDatabase"); }
        set { SetSessionValue("confirmCreateDatabase", value); }
    }

    /// <summary>
    /// Database
    /// </summary>
    public string lastDatabaseName
    {
        // Database name for which the "not found, create it?" prompt was last shown. A later click
        // with exactly the same name performs the creation. It is reset to empty on each first
        // GET, so a fresh visit always asks again.
        get { return GetSessionValue<string>("lastDatabaseName"); }
        set { SetSessionValue("lastDatabaseName", value); }
    }

    #endregion

    #region Page

    /// <summary>
    /// Carrega a página.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento</param>
    /// <param name="e">Argumentos do evento</param>
    private void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsCallback && !IsPostBack)
            {
                // Sets the process-wide current directory to the bin folder. This affects relative
                // paths for all code in the process, not just this request.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\bin";

                InitData();

                confirmCreateDatabase = false;

                lastDatabaseName = "";

                // A fresh visit always starts in Portuguese, whatever culture was active before.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                languageSession = "PT";
            }
            loadLanguageResources();
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Carrega dados aos controls
    /// </summary>
    private void loadLanguageResources()
    {
        // The year comes from the server clock at each call.
        LabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright © " + TimeTrackLogic.TitleApplication;

        ButtonOk.Text = Resources.Localization.Resx.Enter;

        ASPxComboBoxDatabase.NullText = Resources.Localization.Resx.Type;
        ASPxComboBoxServers.NullText = Resources.Localization.Resx.Servers;
        ASPxTextBoxServer.NullText = Resources.Localization.Resx.Server;
        ASPxTextBoxLogin.NullText = Resources.Localization.Resx.Login;
        ASPxTextBoxPassword.NullText = Resources.Localization.Resx.Password;
        ASPxTextBoxDatabase.NullText = Resources.Localization.Resx.Database;
    }

    /// <summary>
    /// Iniciar valores da página
    /// </summary>
    private void InitData()
    {
        // The id values "SQL" and "Cloud" are compared literally in cmdLogin_Click. Changing them
        // here breaks those branches, and index 0 makes SQL Server the default.
        DataTable dataTableSource = new DataTable();
        dataTableSource.Columns.Add("id", typeof(string));
        dataTableSource.Columns.Add("name", typeof(string));

        dataTableSource.Rows.Add(new object[] { "SQL", "SQL Server" });
        dataTableSource.Rows.Add(new object[] { "Cloud", "Cloud" });

        ASPxComboBoxDatabase.Items.Clear();
        ASPxComboBoxDatabase.DataSource = dataTableSource;
        ASPxComboBoxDatabase.ValueField = "id";
        ASPxComboBoxDatabase.TextField = "name";
        ASPxComboBoxDatabase.DataBind();
        ASPxComboBoxDatabase.SelectedIndex = 0;

        DataTable dataTableSource2 = new DataTable();
        dataTableSource2.Columns.Add("name", typeof(string));
        dataTableSource2.Columns.Add("version", typeof(string));

        // Builds each entry as "Server\Instance", or just "Server" when the instance name is
        // blank. For example, ServerName HOST with InstanceName SQLEXPRESS gives HOST\SQLEXPRESS.
        // The enumeration waits for network replies, so the list can be slow to fill or empty.
        foreach (DataRow server in System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources().Rows)
        {
            dataTableSource2.Rows.Add(new object[] {  server["InstanceName"].ToString() == ""? server["ServerName"].ToString(): server["ServerName"].ToString() + "\\" + server["InstanceName"].ToString(),
                                                      server["Version"].ToString() });
        }

        // DataView.ToTable returns a new table in the view's sort order, which replaces the
        // unsorted one before binding.
        DataView view = new DataView(dataTableSource2);
        view.Sort = "name";
        dataTableSource2 = view.ToTable();

        ASPxComboBoxServers.Items.Clear();
        ASPxComboBoxServers.DataSource = dataTableSource2;
        ASPxComboBoxServers.ValueField = "name";
        ASPxComboBoxServers.TextField = "name";
        ASPxComboBoxServers.DataBind();


        ASPxTextBoxLogin.Text = "sa";

        // MapPath("~") gives the site root. A trailing backslash is added so a file name can be
        // appended directly.
        string filePath = Server.MapPath("~");
        if (!filePath.EndsWith("\\"))
        {
            filePath += "\\";
        }
        // Only the existence of this file in the site root is checked, not its content. It decides
        // which default database name is offered.
        if (File.Exists(filePath + "DordeBex.txt"))
            ASPxTextBoxDatabase.Text = "DordebexTimeDB_v6";
        else
            ASPxTextBoxDatabase.Text = "timetrackDB_v6";
    }
    #endregion

    #region Methods

    #region Events

    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonPT_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Click events run after Page_Load, so the culture is changed first and the texts are
            // reapplied. languageSession keeps the short code.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
            languageSession = "PT";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonEN_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            languageSession = "EN";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Evento que gere o clique no link.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void LinkButtonFR_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            languageSession = "FR";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same pattern as the other language links, for Spanish.
    /// </summary>
    protected void LinkButtonES_Click(object sender, System.EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
            languageSession = "ES";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Evento que gere o clique no botao para configurar a base de dados.
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void cmdLogin_Click(object sender, System.EventArgs e)
    {
        try
        {
            #region Validações
            // All four fields are required. Each empty one shows a warning and stops before any
            // connection attempt.
            if (ASPxTextBoxServer.Text == "")
            {
                ShowAlertBox("Tem de preencher o campo servidor!", "warning", "");
                return;
            }
            if (ASPxTextBoxLogin.Text == "")
            {
                ShowAlertBox("Tem de preencher o campo login!", "warning", "");
                return;
            }
            if (ASPxTextBoxPassword.Text == "")
            {
                ShowAlertBox("Tem de preencher o campo password!", "warning", "");
                return;
            }
            if (ASPxTextBoxDatabase.Text == "")
            {
                ShowAlertBox("Tem de preencher o campo base de dados!", "warning", "");
                return;
            }
            #endregion

            // The first string has no Initial Catalog and is used for server-level work: the test,
            // the existence check and creation. The second targets the named database for version
            // reads, scripts, version stamping and the cloud client query.
            string connectionString = string.Format("Data Source={0};User ID={1};Password={2}", ASPxTextBoxServer.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);
            string connectionString2 = string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", ASPxTextBoxServer.Text, ASPxTextBoxDatabase.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text);

            // Stops before anything is changed if the server cannot be reached with these
            // credentials.
            if (!UtilsDatabase.TestSqlConnection(connectionString))
            {
                ShowAlertBox("Não foi possível obter ligação ao servidor! Verique os dados introduzidos!", "error", "");
                return;
            }

            bool cloud = false;

            string filePath = Server.MapPath("~");

            try
            {
                // Compares the selected combo value with the ids bound in InitData.
                if (ASPxComboBoxDatabase.Value.ToString() == "SQL")
                {
                    Log.Debug("CheckDatabaseVersion ");

                    bool databaseExists = UtilsDatabase.CheckDatabaseExists(connectionString, ASPxTextBoxDatabase.Text);

                    Log.Debug("databaseExists: " + databaseExists.ToString());

                    string currentVerion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                    Log.Debug("currentVerion: " + currentVerion);

                    if (databaseExists)
                    {
                        string databaseVersion = UtilsDatabase.GetDatabaseVersion(connectionString2);

                        Log.Debug("databaseVersion: " + databaseVersion);

                        bool needToUpdate = false;
                        // An empty stored version, or the literal VERSION_NUMBER, forces an update
                        // without comparing numbers.
                        if (databaseVersion == "VERSION_NUMBER" || databaseVersion == "")
                        {
                            needToUpdate = true;
                        }
                        else if (currentVerion != "-1")
                        {
                            try
                            {
                                // Only the first three parts count, each packed as major*10000000
                                // + minor*10000 + build. For example, 6.2.15 gives 60020015 and
                                // 6.1.30 gives 60010030, so the database needs an update. If
                                // parsing fails the error is logged, needToUpdate stays false and
                                // the database is left as it is.
                                string[] versionArray1 = currentVerion.Split('.');
                                long totalVersion1 = (int.Parse(versionArray1[0]) * 10000000) + (int.Parse(versionArray1[1]) * 10000) + int.Parse(versionArray1[2]);

                                string[] versionArray2 = databaseVersion.ToString().Split('.');
                                long totalVersion2 = (int.Parse(versionArray2[0]) * 10000000) + (int.Parse(versionArray2[1]) * 10000) + int.Parse(versionArray2[2]);

                                if (totalVersion1 > totalVersion2)
                                {
                                    needToUpdate = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Error(ex.Message, ex);
                            }
                        }

                        // Script set 3 must return a non-negative result. Set 5 then runs with its
                        // result ignored, and the version is stamped only after that.
                        if (needToUpdate)
                        {
                            Log.Debug("needToUpdate");

                            if (UtilsDatabase.RunScripts(connectionString2, 3, filePath, "PT", ASPxTextBoxDatabase.Text) >= 0)
                            {
                                UtilsDatabase.RunScripts(connectionString2, 5, filePath, "PT", ASPxTextBoxDatabase.Text);

                                Log.Debug("success run update script");

                                UtilsDatabase.UpdateDatabaseVersion(connectionString2, currentVerion);
                            }
                            else
                            {
                                Log.Error("error updating database");

                                ShowAlertBox("Erro ao atualizar a base de dados!", "error", "");
                                return;
                            }
                        }
                    }
                    else if (lastDatabaseName == ASPxTextBoxDatabase.Text)
                    {
                        // Second click with the same name: the database is created and script sets
                        // 0, 1 and 2 run in order, each only if the previous returned a
                        // non-negative result. Set 4 then runs with its result ignored, and the
                        // version is stamped. Any failure shows an error and returns without
                        // writing the settings file, but a database already created stays on the
                        // server.
                        if (UtilsDatabase.CreateDatabase(connectionString, ASPxTextBoxDatabase.Text) >= 0)
                        {
                            Log.Debug("success CreateDatabase");

                            if (UtilsDatabase.RunScripts(connectionString2, 0, filePath, "PT", ASPxTextBoxDatabase.Text) >= 0)
                            {
                                Log.Debug("success create tables");

                                if (UtilsDatabase.RunScripts(connectionString2, 1, filePath, "PT", ASPxTextBoxDatabase.Text) >= 0)
                                {
                                    Log.Debug("success insert data");

                                    if (UtilsDatabase.RunScripts(connectionString2, 2, filePath, "PT", ASPxTextBoxDatabase.Text) >= 0)
                                    {
                                        UtilsDatabase.RunScripts(connectionString2, 4, filePath, "PT", ASPxTextBoxDatabase.Text);

                                        Log.Debug("success insert country data");

                                        UtilsDatabase.UpdateDatabaseVersion(connectionString2, currentVerion);
                                    }
                                    else
                                    {
                                        Log.Error("error run language data");

                                        ShowAlertBox("Erro ao introduzir dados de língua na base de dados!", "error", "");
                                        return;
                                    }
                                }
                                else
                                {
                                    Log.Error("error run data");

                                    ShowAlertBox("Erro ao introduzir dados na base de dados!", "error", "");
                                    return;
                                }
                            }
                            else
                            {
                                Log.Error("error run sql");

                                ShowAlertBox("Erro ao criar tabelas de base de dados!", "error", "");
                                return;
                            }
                        }
                        else
                        {
                            Log.Error("error create database");

                            ShowAlertBox("Erro ao criar base de dados!", "error", "");
                            return;
                        }
                    }
                    else
                    {
                        // First click with an unknown name only remembers it and asks for
                        // confirmation. Nothing is created yet.
                        lastDatabaseName = ASPxTextBoxDatabase.Text;

                        ShowAlertBox("Não foi encontrada uma base de dados com esse nome! Pretende que seja criada? Clique novamente no botão de confirmar para fazer a criação", "info", "");
                        return;
                    }
                }
                else if (ASPxComboBoxDatabase.Value.ToString() == "Cloud")
                {
                    // The Cloud path does no existence or version handling. A negative result from
                    // the client query counts as failure.
                    cloud = true;

                    int result = UtilsDatabase.GetCloudClients(connectionString2);
                    if (result < 0)
                    {
                        ShowAlertBox("Não foi possível comunicar com a base de dados da cloud, verifique os dados introduzidos!", "error", "");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the database work stops the method before the settings file
                // is written.
                Log.Error("", ex);

                ShowAlertBox("Erro ao configurar a base de dados!", "error", "");
                return;
            }

            #region Escrever em ficheiro
            // Joins five pipe-separated fields in a fixed order: the text False, the connection
            // string with catalog, the cloud flag as True or False, the site path and PT. This
            // string and the site path go to Globals.Encode, so whatever reads the file must split
            // the fields in the same order.
            string databaseFile = Globals.Encode(false + "|" +
                                                         string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", ASPxTextBoxServer.Text, ASPxTextBoxDatabase.Text, ASPxTextBoxLogin.Text, ASPxTextBoxPassword.Text) + "|" +
                                                         cloud + "|" +
                                                         filePath + "|" +
                                                         "PT", filePath);
            // Overwrites any existing settings file.
            File.WriteAllText(filePath + "\\AppDatabase.txt", databaseFile);
            #endregion
            // Passing false keeps the response open instead of aborting the thread, so no abort
            // exception reaches the surrounding catch.
            Page.Response.Redirect("FormLogin.aspx", false);
        }
        catch (Exception ex)
        {
            Log.Error("cmdLogin_Click: ", ex);
        }
    }

    /// <summary>
    /// Atualiza campo password
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void TextBoxPassword_TextChanged(object sender, EventArgs e)
    {
        // Switches the CSS class between the empty and filled styles of the password box.
        if (ASPxTextBoxPassword.Text == "")
        {
            ASPxTextBoxPassword.CssClass = "defTitle login_password_text";
        }
        else
        {
            ASPxTextBoxPassword.CssClass = "defTitle login_password_text_default";
        }
    }

    /// <summary>
    /// Atualiza campo login
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void TextBoxLogin_TextChanged(object sender, EventArgs e)
    {
        // Same empty/filled style switch, for the login box.
        if (ASPxTextBoxLogin.Text == "")
        {
            ASPxTextBoxLogin.CssClass = "defTitle login_utilizador_text";
        }
        else
        {
            ASPxTextBoxLogin.CssClass = "defTitle login_utilizador_text_default";
        }
    }

    /// <summary>
    /// Atualiza campo servidor
    /// </summary>
    /// <param name="sender">Objecto que despoletou o evento.</param>
    /// <param name="e">Argumentos do evento.</param>
    protected void ASPxTextBoxServer_TextChanged(object sender, EventArgs e)
    {
        // The server box reuses the login box styles.
        if (ASPxTextBoxServer.Text == "")
        {
            ASPxTextBoxServer.CssClass = "defTitle login_utilizador_text";
        }
        else
        {
            ASPxTextBoxServer.CssClass = "defTitle login_utilizador_text_default";
        }
    }

    protected void ASPxComboBoxServers_ValueChanged(object sender, EventArgs e)
    {
        // Copying the chosen instance name, such as HOST\SQLEXPRESS, into the free-text box
        // matters because only the box text is used to build the connection strings.
        ASPxTextBoxServer.Text = ASPxComboBoxServers.Value.ToString();
    }
    #endregion
    #endregion
}
