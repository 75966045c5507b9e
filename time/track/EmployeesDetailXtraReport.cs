/*
 * Builds a printable detail sheet for each selected employee by adding report controls at run time
 * to the designer-made Detail band. The constructor sets up the designer layout and the localized
 * title. addData then receives one DataSet per section, a dictionary of employee keys and a
 * dictionary of photos, and walks the employees in the dictionary's order. For each employee it
 * draws up to fourteen sections in a fixed order, each taken from the table whose index matches
 * the employee's position. A single running vertical offset is shared by every section and
 * employee, and a page break after each employee splits the stacked sheets into pages. The header
 * logo and the footer username come from the Logic instance passed to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using time.track.logic;

namespace time.track
{
    /// <summary>
    /// Report with the details of one or more employees.
    /// </summary>
    public partial class EmployeesDetailXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the company logo and the current user's name when addData runs.
        /// </summary>
        private readonly Logic _logic;

        #region Data

        private readonly DataTable result;
        private readonly DataTable result_reportEmplSkills;
        private readonly DataTable result_reportEmplContracts;
        private readonly DataTable result_reportEmployeeCareer;
        private readonly DataTable result_reportEmplActivations;
        private readonly DataTable result_reportEmplAptitudeExam;
        private readonly DataTable result_reportEmplTraining;
        /// <summary>
        /// These tables are created in the constructor and are not filled by the code in this
        /// class. addData works directly on the DataSets passed to it.
        /// </summary>
        private readonly DataTable result_reportEmplDocuments;        private readonly ArrayList allTables;
        /// <summary>
        /// Employee keys in the order the sheets are printed. The position of a key here must match
        /// the table index used in every section DataSet.
        /// </summary>
        private Dictionary<string, string> listEmployees;
        #endregion
        #region Instantiation

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="logic"> logic instance</param>
        public EmployeesDetailXtraReport(Logic logic)
        {
            // This must run first, because it creates xrLabelReportTitle, which
            // InitializeLanguageResource writes to next.
            InitializeComponent();

            // This replaces the designer's fixed title text with the localized one.
            InitializeLanguageResource();

            allTables = new ArrayList
            {
            };

            // Every DataTable field is given a fresh table with no columns. Because these fields
            // are readonly, they can be assigned only here or in their declarations.
            result = new DataTable();
            result_reportEmplSkills = new DataTable();
            result_reportEmplContracts = new DataTable();
            result_reportEmployeeCareer = new DataTable();
            result_reportEmplActivations = new DataTable();
            result_reportEmplAptitudeExam = new DataTable();
            result_reportEmplTraining = new DataTable();
            result_reportEmplDocuments = new DataTable();
            // The logic instance must not be null. addData dereferences it in its first
            // statements, reading Parameters for the logo and EmployeeDetails for the username.
            _logic = logic;
        }

        /// <summary>
        /// Sets the report title from the localized resources. It can be called again to refresh
        /// the title after a language change.
        /// </summary>
        public void InitializeLanguageResource()
        {
            // The resource value is read once, when this runs. The label keeps that string until
            // this method is called again, whatever language is active when the report is finally
            // printed.
            xrLabelReportTitle.Text = resources.Resources.Localization.Resx.IndividualDetails;
        }
      

        /// <summary>
        /// Builds one sheet per employee in _listOidEmployees, stacking section tables down the
        /// Detail band with a page break after each person. For employee position i, every section
        /// takes table i of its DataSet. Each DataSet must therefore hold one table per employee,
        /// in the dictionary's enumeration order. A missing or empty table just omits that section
        /// for that employee. _photoPic is not read; photos come from dicPhotoPic by employee key.
        /// </summary>
        public void addData(DataSet _dsGeneralData, DataSet _dsPersonalData, DataSet _dsVacations, DataSet _dsContacts, DataSet _dsCompanyData, DataSet _dsOthers, DataSet _dsSchedules, DataSet _dsContract, DataSet _dsSkills, DataSet _dsProfessionalCategory, DataSet _dsFitnessTests, DataSet _dsDocuments, DataSet _dsFormation, DataSet _dsOperationalSkills, Image _photoPic, Dictionary<string, string> _listOidEmployees, Dictionary<string, Bitmap> dicPhotoPic, bool brandConfig)
        {
            // The logo is replaced when brandConfig is set or a company logo exists. If
            // brandConfig is set while the logo is null, the picture box is given a null image.
            if (brandConfig || _logic.Parameters.ParametersDto.CompanyLogoImage!=null)
            {
                // The property is read a second time here. The designer's header picture box shows
                // whatever it returns at that moment, and the image set in the designer is
                // replaced.
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoImage;


            }

            // The footer shows the user who is logged in, not the employee being printed.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Stores a reference to the caller's dictionary, not a copy. Its enumeration order at
            // call time decides which table index and which photo each employee gets, because
            // ElementAt(i) is evaluated inside the loop on this same object.
            listEmployees = _listOidEmployees;
            // Running vertical offset, in report units, inside the single Detail band. It is never
            // reset between employees, so all sheets are stacked in one band and split only by the
            // page breaks. For example, a section whose header table is 50 high and data table is
            // 75 high, starting at 100, leaves offset at 100 + 50 + 75 + 20 = 245.
            float offset = 0;

            // The section loops below scan all tables only to find index i. A DataSet with fewer
            // tables than employees yields nothing for the employees past its end.
            for (int i = 0; i < listEmployees.Count; i++)
            {

                //Dados Gerais
                for (int a = 0; a < _dsGeneralData.Tables.Count; a++)
                {

                    // The section is skipped when the table has no rows, so no empty heading is
                    // printed and offset stays unchanged.
                    if (a == i && _dsGeneralData.Tables[a].Rows.Count != 0)
                    {

                        // Key/value list placed inside cell2 of the outer table, so its location
                        // is relative to that cell, not to the band.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, 0),
                        };
                        // Outer table holding the list on the left and the photo on the right;
                        // this is the one positioned at the running offset.
                        XRTable table2 = new XRTable
                        {
                            WidthF = 1000, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset)
                        };
                        // Title row of the inner list. Every section in this method opens with a
                        // single-cell title row built the same way: WhiteSmoke background, Arial
                        // 11 bold and the same foreground color.
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800f
                        };

                        // ToUpper() with no arguments uses the current culture's casing rules, so
                        // the localized title is upper-cased by the culture active when addData
                        // runs.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.GeneralData.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        // The title row goes into the list first, so the label/value rows appended
                        // in the loop below always follow it.
                        row1.Cells.AddRange(new XRTableCell[] {cell1});
                        table1.Rows.AddRange(new XRTableRow[] {row1});
                        // Right-hand cell of the outer row. It will hold only the employee photo,
                        // or an empty picture box when no photo matches.
                        XRTableCell cell1Image = new XRTableCell();
                        // This local shadows the designer field of the same name, so the header's
                        // picture box is untouched.
                        XRPictureBox xrPictureBox2 = new XRPictureBox();


                        // row2 is the only row of the outer table. cell2 receives the key/value
                        // list and cell1Image receives the photo.
                        XRTableRow row2 = new XRTableRow();
                        XRTableCell cell2 = new XRTableCell();

                        table2.Rows.AddRange(new XRTableRow[] {row2});
                        // Cell order fixes the layout. cell2 is added first, so the list sits on
                        // the left and the photo on the right.
                        row2.Cells.AddRange(new XRTableCell[] {cell2 , cell1Image  });
                        row2.Weight = 1;



                        // table1 becomes a child of cell2 rather than of the band. That is why its
                        // location was set to (0, 0) and not to offset.
                        cell2.Controls.AddRange(new XRControl[] { table1 });
                        // cell2 gets both a weight and a width of 800, while cell1Image gets only
                        // a width of 168. Together they cover 968 of the outer table's 1000 units.
                        cell2.Weight = 2.4770381207067533;
                        cell2.WidthF = 800;

                        // Looks up the photo by employee key. If no key matches, the picture box
                        // stays empty. Since dictionary keys are unique, at most one entry can
                        // match.
                        foreach (KeyValuePair<string, Bitmap>  pair in dicPhotoPic)
                        {
                            // ElementAt(i) gives the i-th entry in the dictionary's enumeration,
                            // the same position used to pick table a. The photo therefore belongs
                            // to the employee whose data fills this sheet. For example, with keys
                            // "A" and "B" in that order and i = 1, only a photo stored under "B"
                            // is shown.
                            if (pair.Key.Equals(listEmployees.ElementAt(i).Key))
                            {
                               // Assigns the caller's Bitmap reference, not a copy. The object
                               // held in dicPhotoPic is the one drawn when the report renders.
                               xrPictureBox2.Image = pair.Value;
                               // ZoomImage is set only when a photo is found. An employee without
                               // a photo leaves the picture box with no image and its default
                               // sizing.
                               xrPictureBox2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;

                            }

                        }
                        // These coordinates are relative to cell1Image, so the photo starts at the
                        // cell's top-left corner.
                        xrPictureBox2.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
                        // The photo size is fixed and the image is zoomed to fit inside it,
                        // keeping its aspect ratio.
                        xrPictureBox2.SizeF = new SizeF(167.9584f, 159.375f);


                        // The picture box is added to the cell whether or not a photo was found,
                        // so the right-hand column is reserved on every general-data sheet.
                        cell1Image.Controls.AddRange(new XRControl[] { xrPictureBox2 });
                        // 168 is the picture box width of 167.9584 rounded up, so the photo spans
                        // the cell's width.
                        cell1Image.WidthF = 168;



                        // Each row of this table gives one label/value line: column 1 is the
                        // label, shown bold, and column 2 is the value. Column 0 is not printed,
                        // so every table here needs at least three columns.
                        for (int j = 0; j < _dsGeneralData.Tables[a].Rows.Count; j++)
                        {
                            // One row is added per DataTable record, in the table's row order. The
                            // caller therefore decides the order in which the labels appear.
                            XRTableRow row = new XRTableRow
                            {
                                WidthF = 400f
                            };

                            // callnome holds the value and cell holds the label. The label is
                            // created second but is added first below.
                            XRTableCell callnome = new XRTableCell();
                            // Column 1 supplies the label. A DBNull value prints as an empty cell,
                            // because DBNull.ToString() returns an empty string.
                            XRTableCell cell = new XRTableCell
                            {
                                Text = _dsGeneralData.Tables[a].Rows[j][1].ToString(),
                                Font = new Font("Arial", 10, FontStyle.Bold),
                                BackColor = Color.Transparent
                            };

                            callnome.Text = _dsGeneralData.Tables[a].Rows[j][2].ToString();
                            // Values use Arial 9 regular against the labels' Arial 10 bold, so
                            // each line reads as a bold label followed by plain text.
                            callnome.Font = new DevExpress.Drawing.DXFont("Arial", 9);
                            callnome.WidthF = 400;

                            // Adding cell before callnome puts the label in the left column and
                            // the value in the right column.
                            row.Cells.AddRange(new XRTableCell[] { cell, callnome });
                            table1.Rows.AddRange(new XRTableRow[] { row });
                        }

                        // The control name comes from the DataSet, not from the employee, so every
                        // sheet's general-data list gets the same name.
                        table1.Name = _dsGeneralData.DataSetName;

                        // The offset advances by the height of the inner list plus a 20-unit gap,
                        // whatever the photo's height.
                        offset = table1.HeightF + offset + 20;
                        // Only the outer table is added to the band; the list and the photo are
                        // drawn through the cells that hold them. Adding it after offset has
                        // advanced does not move it, because its location was fixed from the
                        // earlier offset when it was created.
                        Detail.Controls.AddRange(new XRControl[] { table2});



                    }

                }


                //DADOS PESSOAIS
                for (int b = 0; b < _dsPersonalData.Tables.Count; b++)
                {
                    // Same key/value layout as general data: columns 1 and 2 of each row, with
                    // column 0 not printed.
                    if (b == i && _dsPersonalData.Tables[b].Rows.Count != 0)
                    {

                        // Unlike the general-data list, this table is placed straight in the band,
                        // so its location is the running offset itself.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset)
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        // Title cell for this section. Its text, colors and font follow the same
                        // pattern as every other section title in addData.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.PersonalInformation.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };


                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });


                        // Each record becomes one label/value line. A table with one row yields
                        // the title plus a single line, and a table with no rows never reaches
                        // this loop, because the row-count check above skips the section.
                        for (int j = 0; j < _dsPersonalData.Tables[b].Rows.Count; j++)
                        {
                            XRTableRow row = new XRTableRow
                            {
                                WidthF = 400f
                            };

                            // As in every key/value section, the label (column 1) and the value
                            // (column 2) are read by position, not by name. The column order in
                            // the DataTable must therefore stay fixed.
                            XRTableCell callnome = new XRTableCell();
                            XRTableCell cell = new XRTableCell
                            {
                                Text = _dsPersonalData.Tables[b].Rows[j][1].ToString(),
                                Font = new Font("Arial", 10, FontStyle.Bold),
                                BackColor = Color.Transparent
                            };

                            callnome.Text = _dsPersonalData.Tables[b].Rows[j][2].ToString();
                            callnome.Font = new DevExpress.Drawing.DXFont("Arial", 9);
                            callnome.WidthF = 400;

                            row.Cells.AddRange(new XRTableCell[] { cell, callnome });
                            table1.Rows.AddRange(new XRTableRow[] { row });
                        }

                        // Named after this section's own DataSet, so the name is the same on every
                        // employee's sheet.
                        table1.Name = _dsPersonalData.DataSetName;

                        // Each section leaves a 20-unit gap below itself before the next one
                        // starts.
                        offset = table1.HeightF + offset + 20;
                        // The table is added after offset has moved on, but it keeps the location
                        // it was given at creation. Swapping this line with the offset update
                        // would not change the layout.
                        Detail.Controls.AddRange(new XRControl[] { table1 });
                    }

                }


                //DADOS FÉRIAS
                for (int f = 0; f < _dsVacations.Tables.Count; f++)
                {
                    // Tabular section. A two-row header table (title and column captions) is
                    // followed by a separate data table placed directly under it.
                    if (f == i && _dsVacations.Tables[f].Rows.Count != 0)
                    {
                        // No location is given yet. It is set only after both header rows are in
                        // place, at the current offset.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };

                        // Section title. It sits above the caption row inside the same header
                        // table, so both move together.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Vacations.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Every caption cell is bold, centered and shaded DarkGray, so the header
                        // row stands apart from the plain data rows below it.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Year, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.TotalYearsHoliday, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.UsedHolidays, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell5 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.LateVacation, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell6 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.VacationsByUse, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };


                        // The number of cells in this caption row decides how many data columns
                        // are read per record: here five, taken from columns 1 to 5.
                        XRTableRow row2 = new XRTableRow();
                        // Caption order is the data column order: cell2 sits over column 1, cell3
                        // over column 2, and so on up to cell6 over column 5. Reordering these
                        // cells without reordering the DataTable columns would put values under
                        // the wrong headings.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4, cell5, cell6 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        // The location is set after the rows are added, at the current offset. The
                        // offset then moves down by the header's height with no gap, so the data
                        // table sits flush below the captions.
                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        // With no gap added here, the data table built next starts exactly where
                        // the header ends.
                        offset = offset + table1.HeightF;



                        // The header is added to the band before the data table is built. Its
                        // position depends only on the offset, not on the data.
                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        // Example: if the captions end at offset 295 and the finished data table
                        // is 100 high, the data spans 295 to 395 and offset then becomes 295 + 100
                        // + 20 = 415.
                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        // One data row is added per record, in the DataTable's row order.
                        for (int j = 0; j < _dsVacations.Tables[f].Rows.Count; j++)
                        {


                            // row3 starts empty and receives exactly as many cells as row2 has
                            // captions.
                            XRTableRow row3 = new XRTableRow();


                            // Reads column k + 1, skipping column 0. A table with fewer columns
                            // than captions + 1 makes the indexer throw.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                // Each value is shown through ToString(), so dates and numbers
                                // appear in the form ToString() gives for the stored type under
                                // the current culture.
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsVacations.Tables[f].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                // The width repeats the value set in the initializer. The centered
                                // alignment matches the captions, so each value sits under its
                                // heading.
                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            // Each finished row is appended to table2, which has no header of its
                            // own; the captions live in table1.
                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // The 20-unit gap is added only after the data table, not between the
                        // caption and the data.
                        offset = offset + table2.HeightF + 20;

                        // The data table joins the band after offset has moved past it. Its own
                        // location was fixed when it was created.
                        Detail.Controls.AddRange(new XRControl[] { table2 });

                    }
                }


                //DADOS CONTACTOS
                for (int d = 0; d < _dsContacts.Tables.Count; d++)
                {
                    // Key/value section: label in column 1, value in column 2.
                    if (d == i && _dsContacts.Tables[d].Rows.Count != 0)
                    {

                        // Placed in the band directly at the running offset, like the
                        // personal-data list.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset)
                        };

                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };

                        // Contacts title, built like every other section title.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Contacts.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // One label/value line per contact record, in the DataTable's row order.
                        for (int j = 0; j < _dsContacts.Tables[d].Rows.Count; j++)
                        {
                            XRTableRow row = new XRTableRow
                            {
                                WidthF = 400f
                            };

                            XRTableCell callnome = new XRTableCell();
                            XRTableCell cell = new XRTableCell
                            {
                                Text = _dsContacts.Tables[d].Rows[j][1].ToString(),
                                Font = new Font("Arial", 10, FontStyle.Bold),
                                BackColor = Color.Transparent
                            };

                            callnome.Text = _dsContacts.Tables[d].Rows[j][2].ToString();
                            callnome.Font = new DevExpress.Drawing.DXFont("Arial", 9);
                            callnome.WidthF = 400;

                            row.Cells.AddRange(new XRTableCell[] { cell, callnome });
                            table1.Rows.AddRange(new XRTableRow[] { row });
                        }

                        // Named after the contacts DataSet, the same on every sheet.
                        table1.Name = _dsContacts.DataSetName;

                        // Example: if this list starts at 415 and reports a height of 125, the
                        // next section starts at 415 + 125 + 20 = 560.
                        offset = table1.HeightF + offset + 20;
                       

                        // Added after the offset update; the table keeps the location it was given
                        // at creation.
                        Detail.Controls.AddRange(new XRControl[] { table1});


                    }

                }


                //DADOS EMPRESA
                for (int c = 0; c < _dsCompanyData.Tables.Count; c++)
                {
                    // Key/value section: label in column 1, value in column 2.
                    if (c == i && _dsCompanyData.Tables[c].Rows.Count != 0)
                    {

                        // Same key/value structure as contacts, read from the table of
                        // _dsCompanyData at this employee's index.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset)
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };

                        // Company title, styled like the other section titles.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.CompanyData.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Each record of the company table becomes one label/value line, with
                        // columns 1 and 2 read by position.
                        for (int j = 0; j < _dsCompanyData.Tables[c].Rows.Count; j++)
                        {
                            XRTableRow row = new XRTableRow
                            {
                                WidthF = 400f
                            };

                            XRTableCell callnome = new XRTableCell();
                            XRTableCell cell = new XRTableCell
                            {
                                Text = _dsCompanyData.Tables[c].Rows[j][1].ToString(),
                                Font = new Font("Arial", 10, FontStyle.Bold),
                                BackColor = Color.Transparent
                            };

                            callnome.Text = _dsCompanyData.Tables[c].Rows[j][2].ToString();
                            callnome.Font = new DevExpress.Drawing.DXFont("Arial", 9);
                            callnome.WidthF = 400;

                            row.Cells.AddRange(new XRTableCell[] { cell, callnome });
                            table1.Rows.AddRange(new XRTableRow[] { row });
                        }

                        table1.Name = _dsContacts.DataSetName;

                        // The next section starts 20 units below this list.
                        offset = table1.HeightF + offset + 20;
                      
                        Detail.Controls.AddRange(new XRControl[] { table1 });


                    }

                }


                //DADOS OUTROS
                for (int e = 0; e < _dsOthers.Tables.Count; e++)
                {
                    // Key/value section: label in column 1, value in column 2.
                    if (e == i && _dsOthers.Tables[e].Rows.Count != 0)
                    {

                        // Another key/value list, placed directly in the band at the running
                        // offset.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft,
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset)
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        // Title cell for this section, built like the other section titles.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.OthersM.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };


                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });


                        // Records are turned into label/value lines in row order, reading columns
                        // 1 and 2.
                        for (int j = 0; j < _dsOthers.Tables[e].Rows.Count; j++)
                        {
                            XRTableRow row = new XRTableRow
                            {
                                WidthF = 400f
                            };

                            XRTableCell callnome = new XRTableCell();
                            XRTableCell cell = new XRTableCell
                            {
                                Text = _dsOthers.Tables[e].Rows[j][1].ToString(),
                                Font = new Font("Arial", 10, FontStyle.Bold),
                                BackColor = Color.Transparent
                            };

                            callnome.Text = _dsOthers.Tables[e].Rows[j][2].ToString();
                            callnome.Font = new DevExpress.Drawing.DXFont("Arial", 9);
                            callnome.WidthF = 400;

                            row.Cells.AddRange(new XRTableCell[] { cell, callnome });
                            table1.Rows.AddRange(new XRTableRow[] { row });
                        }

                        table1.Name = _dsContacts.DataSetName;

                        // Advances past this list and its 20-unit gap.
                        offset = table1.HeightF + offset + 20;
                        // The list joins the band at the location fixed from the earlier offset.
                        Detail.Controls.AddRange(new XRControl[] { table1 });


                    }

                }


                //DADOS HORÁRIOS
                for (int i1 = 0; i1 < _dsSchedules.Tables.Count; i1++)
                {
                    // Tabular section with three captions, so columns 1 to 3 of each row are
                    // printed.
                    if (i1 == i && _dsSchedules.Tables[i1].Rows.Count != 0)
                    {

                        // Header table for the schedules section. Its location is set only after
                        // the caption row is added.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };



                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Schedules.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Three caption cells follow. Their order must match columns 1 to 3 of the
                        // schedules table.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.MonthlyScale, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.StartDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.EndDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // cell2, cell3 and cell4 sit over columns 1, 2 and 3 respectively;
                        // row2.Cells.Count, here 3, drives the record loop below.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        // The header is positioned once both of its rows exist. offset then moves
                        // down by its height, with no gap.
                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] { table1});

                        // The data table starts exactly where the header ended.
                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        // One data row is added per schedule record, in row order.
                        for (int j = 0; j < _dsSchedules.Tables[i1].Rows.Count; j++)
                        {


                            XRTableRow row3 = new XRTableRow();


                            // Reads columns 1 to 3 of the record. A table with fewer than four
                            // columns makes the row indexer throw.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsSchedules.Tables[i1].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // The next section starts 20 units below the last schedule row.
                        offset = offset + table2.HeightF + 20;

                        // The data table joins the band at the location fixed from the earlier
                        // offset.
                        Detail.Controls.AddRange(new XRControl[] { table2 });

                    }
                }

                //DADOS CONTRATO
                for (int i2 = 0; i2 < _dsContract.Tables.Count; i2++)
                {
                    // Tabular section with three captions, so columns 1 to 3 of each row are
                    // printed.
                    if (i2 == i && _dsContract.Tables[i2].Rows.Count != 0)
                    {

                        // Header table for the contract section, built like the other tabular
                        // headers.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Contract.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Caption cells for columns 1 to 3 of the contract table, in that order.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Bond, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.AdmissionDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.ResignationDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // Three captions here mean three values are read from each contract
                        // record.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        // Positions the header at the current offset, then moves offset to its
                        // bottom edge with no gap.
                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] { table1});

                        // Contract data sits directly under its captions.
                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        for (int j = 0; j < _dsContract.Tables[i2].Rows.Count; j++)
                        {


                            XRTableRow row3 = new XRTableRow();


                            // Column k + 1 fills the cell under caption k. For example, k = 0
                            // reads column 1, which appears under cell2.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsContract.Tables[i2].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // Leaves a 20-unit gap after the contract rows.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] {table2});

                    }
                }

                //DADOS COMPETÊNCIAS PROFISSIONAIS
                for (int h = 0; h < _dsSkills.Tables.Count; h++)
                {
                    // Tabular section with two captions, so columns 1 and 2 of each row are
                    // printed.
                    if (h == i && _dsSkills.Tables[h].Rows.Count != 0)
                    {

                        // Header table for the professional skills section.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Competencies.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Two caption cells, so only columns 1 and 2 of the skills table are
                        // printed; any later columns are ignored.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Competence, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Validity, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // Two captions mean k runs 0 and 1 in the record loop, reading columns 1
                        // and 2.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        // The header takes its place at the current offset, and the data below
                        // starts at its bottom edge.
                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        // One data row per skill record, in row order.
                        for (int j = 0; j < _dsSkills.Tables[h].Rows.Count; j++)
                        {


                            XRTableRow row3 = new XRTableRow();


                            // Loops over the two captions, reading columns 1 and 2 for each
                            // record.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsSkills.Tables[h].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // The next section starts 20 units below the skills data.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] {table2});

                    }
                }


                //DADOS CATEGORIA PROFISSIONAL
                for (int j1 = 0; j1 < _dsProfessionalCategory.Tables.Count; j1++)
                {
                    // Tabular section with three captions, so columns 1 to 3 of each row are
                    // printed.
                    if (j1 == i && _dsProfessionalCategory.Tables[j1].Rows.Count != 0)
                    {

                        // Header table for the professional category section.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.ProfessionalCategory.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // The same resource string serves as the upper-cased section title and,
                        // unchanged, as the first column caption.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.ProfessionalCategory, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.StartDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.EndDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // Three captions over columns 1 to 3 of the category table.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        // No gap is added between the captions and the data, only after the data.
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset), WidthF = 800
                        };


                        // One data row per category record, in row order.
                        for (int j = 0; j < _dsProfessionalCategory.Tables[j1].Rows.Count; j++)
                        {

                            XRTableRow row3 = new XRTableRow();


                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsProfessionalCategory.Tables[j1].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // Leaves a 20-unit gap after the category rows.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] {  table2});

                    }
                }

                //DADOS TESTE APTIDAO(FITNESSTEST)
                for (int j2 = 0; j2 < _dsFitnessTests.Tables.Count; j2++)
                {
                    // Tabular section with four captions, so columns 1 to 4 of each row are
                    // printed.
                    if (j2 == i && _dsFitnessTests.Tables[j2].Rows.Count != 0)
                    {

                        // Header table for the fitness tests section.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.AptitudeExams.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Four caption cells, one for each of columns 1 to 4 of the fitness tests
                        // table.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Exam, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.ExamDate, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Validity, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell5 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Description, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // cell2 to cell5 sit over columns 1 to 4. A table with fewer than five
                        // columns makes the record loop throw.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4, cell5 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        // The fitness test data starts directly under its captions.
                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        for (int j = 0; j < _dsFitnessTests.Tables[j2].Rows.Count; j++)
                        {

                            XRTableRow row3 = new XRTableRow();


                            // Loops over the four captions, reading columns 1 to 4 for each
                            // record.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsFitnessTests.Tables[j2].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // The next section starts 20 units below the last fitness test row.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] { table2 });

                    }
                }

                //DADOS DOCUMENTOS
                for (int k1 = 0; k1 < _dsDocuments.Tables.Count; k1++)
                {
                    // A single caption, so only column 1 of each row is printed.
                    if (k1 == i && _dsDocuments.Tables[k1].Rows.Count != 0)
                    {

                        // Header table for the documents section.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Documents.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // The only caption in this section, so each record contributes a single
                        // value.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Document, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };




                        XRTableRow row2 = new XRTableRow();
                        // With one caption, row2.Cells.Count is 1 and the record loop reads only
                        // column 1.
                        row2.Cells.AddRange(new XRTableCell[] { cell2 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        // The header is positioned at the current offset, and offset moves to its
                        // bottom edge.
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] { table1 });

                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        for (int j = 0; j < _dsDocuments.Tables[k1].Rows.Count; j++)
                        {


                            XRTableRow row3 = new XRTableRow();


                            // This loop runs once per record, creating one cell from column 1.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsDocuments.Tables[k1].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // Each document adds one row's height to the data table, and offset moves
                        // past it plus the 20-unit gap.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] {  table2});

                    }
                }

                //DADOS FORMAÇÃO
                for (int l = 0; l < _dsFormation.Tables.Count; l++)
                {
                    // Three captions, so columns 1 to 3 of each row are printed.
                    if (l == i && _dsFormation.Tables[l].Rows.Count != 0)
                    {

                        // Header table for the training section.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.Training.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        // Caption cells for columns 1 to 3 of the training table; these captions
                        // are 200 wide, unlike the 400-wide captions of the other sections.
                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 200, Text = time.track.resources.Resources.Localization.Resx.Name, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 200, Text = time.track.resources.Resources.Localization.Resx.Date, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };
                        XRTableCell cell4 = new XRTableCell
                        {
                            WidthF = 200, Text = time.track.resources.Resources.Localization.Resx.Description, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // Three captions mean each training record supplies columns 1, 2 and 3.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3, cell4 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        for (int j = 0; j < _dsFormation.Tables[l].Rows.Count; j++)
                        {

                            XRTableRow row3 = new XRTableRow();


                            // Reads columns 1 to 3 in caption order; the record cells keep the 400
                            // width used elsewhere.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsFormation.Tables[l].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // The next section starts 20 units below the training data.
                        offset = offset + table2.HeightF + 20;

                        Detail.Controls.AddRange(new XRControl[] {  table2});

                    }
                }

                //DADOS COMPETÊNCIAS OPERACIONAIS
                for (int l1 = 0; l1 < _dsOperationalSkills.Tables.Count; l1++)
                {
                    // Two captions, so columns 1 and 2 of each row are printed.
                    if (l1 == i && _dsOperationalSkills.Tables[l1].Rows.Count != 0)
                    {

                        // Header table for the operational skills section, the last section on
                        // each employee's sheet.
                        XRTable table1 = new XRTable
                        {
                            WidthF = 800, TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft
                        };
                        XRTableRow row1 = new XRTableRow
                        {
                            WidthF = 800
                        };


                        // Operational skills title, styled like every other section title.
                        XRTableCell cell1 = new XRTableCell
                        {
                            Text = time.track.resources.Resources.Localization.Resx.OperationalSkills.ToUpper(), BackColor = Color.WhiteSmoke,
                            Font = new Font("Arial", 11, FontStyle.Bold),
                            ForeColor = Color.FromArgb(231, 60, 49)
                        };

                        row1.Cells.AddRange(new XRTableCell[] { cell1 });
                        table1.Rows.AddRange(new XRTableRow[] { row1 });

                        XRTableCell cell2 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Competence, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray

                        };
                        XRTableCell cell3 = new XRTableCell
                        {
                            WidthF = 400, Text = time.track.resources.Resources.Localization.Resx.Validity, Font = new Font("Arial", 9, FontStyle.Bold),
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, BackColor = Color.DarkGray
                        };



                        XRTableRow row2 = new XRTableRow();
                        // The same two captions as the professional skills section, over columns 1
                        // and 2.
                        row2.Cells.AddRange(new XRTableCell[] { cell2, cell3 });
                        table1.Rows.AddRange(new XRTableRow[] { row2 });


                        // The header is placed at the current offset; its height is added without
                        // a gap.
                        table1.LocationFloat = new DevExpress.Utils.PointFloat(0, offset);
                        offset = offset + table1.HeightF;



                        Detail.Controls.AddRange(new XRControl[] {  table1 });

                        XRTable table2 = new XRTable
                        {
                            LocationFloat = new DevExpress.Utils.PointFloat(0, offset),WidthF = 800
                        };


                        for (int j = 0; j < _dsOperationalSkills.Tables[l1].Rows.Count; j++)
                        {

                            XRTableRow row3 = new XRTableRow();


                            // Loops over the two captions, reading columns 1 and 2 for each
                            // record.
                            for (int k = 0; k < row2.Cells.Count; k++)
                            {
                                XRTableCell cellrecord = new XRTableCell
                                {
                                    WidthF = 400, Text = _dsOperationalSkills.Tables[l1].Rows[j][k + 1].ToString(),
                                    Font = new DevExpress.Drawing.DXFont("Arial", 9)
                                };

                                cellrecord.WidthF = 400;
                                cellrecord.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                row3.Cells.AddRange(new XRTableCell[] { cellrecord });
                            }


                            table2.Rows.AddRange(new XRTableRow[] { row3 });
                        }

                        // This is the final offset update for the employee, and it fixes where the
                        // page break below is placed.
                        offset = offset + table2.HeightF + 20;

                        // The last data table of the sheet joins the band before the page break is
                        // added.
                        Detail.Controls.AddRange(new XRControl[] { table2 });

                    }
                }


                // Ends this employee's sheet at the current offset, so the next employee starts on
                // a new page.
                // The offset is cast to int, dropping its fractional part.
                XRPageBreak pb = new XRPageBreak() { Location = new System.Drawing.Point(0, (int)offset) };
                // The break goes into the band looked up through Bands. offset is not changed
                // afterwards, so the next employee's first section starts at the same offset. For
                // example, offset 415.7 puts the break at 415 and the next sheet's first table at
                // 415.7. An employee whose sections are all empty adds a break at the same
                // position as the one before.
                Bands[BandKind.Detail].Controls.Add(pb);
            }


        }

        /// <summary>
        /// The body is empty, so calling this handler changes nothing in the report.
        /// </summary>
        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {

        }

        #endregion

        




        /// <summary>
        /// Attached to the footer page counter. It leaves the default "Página {0} de {1}" output,
        /// which shows the current page and the total page count.
        /// </summary>
        private void xrPageInfo_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
        }
    }
}
