/*
 * A Windows Forms tool that looks up one company by its code and then renames, deactivates,
 * reactivates or re-homes it to another country, recording a ticket with each change. The company
 * is looked up first; every change handler then mutates the one entity held in the static
 * CompanyToProcess and calls Persist inside a BusinessTransaction whose document identifier is the
 * trimmed ticket text. Results go to tbResultAction, and buttons are enabled or disabled to match
 * the company's active state. Country codes come from LocationRefDataCache through GetByCountries
 * for the dropdown and GetByCountryCode for the chosen item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AlneDex.Entities.Community.Companies;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.ReferenceData.Entities.Core;
using AlneDex.ReferenceData.Entities.Client.Helpers;

namespace AlneDex.Database.Community.Migration.Companies.DataRepairs
{
    /// <summary>
    /// Holds both the form's event logic and its designer layout; the static state below is shared
    /// by every open instance of this form, so two windows see and change the same loaded company.
    /// </summary>
    public class CompanyRepairOperations : Form
    {
        /// <summary>
        /// Set from tbCompanyCode when a lookup is made; kept after a failed lookup, while
        /// CompanyToProcess becomes null.
        /// </summary>
        private static string _companyCode = null;
        /// <summary>
        /// Reused by two handlers: it holds the full replacement name in the rename handler and the
        /// prefix text in the deactivate handler.
        /// </summary>
        private static string _companyNewName = null;
        private static string _companyNewCountry = null;
        /// <summary>
        /// Re-read from tbTicket at the start of every change or view handler, so a stale value is
        /// never used for persistence.
        /// </summary>
        private static string _ticket = null;
        /// <summary>
        /// The entity every handler mutates; it becomes null on clear, on a failed lookup and in
        /// any handler's catch block, after which handlers that check it report "Get Company;".
        /// </summary>
        private static Company _company;

        /// <summary>
        /// Static pass-through properties over the fields above; the handlers go through these
        /// rather than the fields directly.
        /// </summary>
        public static String CompanyCode { get => _companyCode; set => _companyCode = value; }
        public static String CompanyNewName { get => _companyNewName; set => _companyNewName = value; }
        public static String CompanyNewCountry { get => _companyNewCountry; set => _companyNewCountry = value; }
        public static String Ticket { get => _ticket; set => _ticket = value; }
        public static Company CompanyToProcess { get => _company; set => _company = value; }

        public CompanyRepairOperations()
        {
            // Controls must exist before the combo box is filled on the next line.
            this.InitializeComponent();

            // If the cache returns no countries, GetByCountries throws, so constructing the form
            // throws and it never opens.
            this.cbChangeCountry.Items.AddRange(GetByCountries());
        }

        /// <summary>
        /// Paints the state box and enables only the buttons valid for that state; it never
        /// disables anything, so callers disable beforehand or set the opposite buttons themselves
        /// afterwards. Throws if CompanyToProcess is null.
        /// </summary>
        public void setCompanyState()
        {
            if (CompanyToProcess.IsActive)
            {
                this.tbCompanyState.Text = "Active";
                this.tbCompanyState.TextAlign = HorizontalAlignment.Center;
                this.tbCompanyState.BackColor = System.Drawing.Color.Green;

                // An active company can only be deactivated, so the prefix box and deactivate
                // button are opened here.
                this.tbDeactivateName.Enabled = true;
                this.btnDeactivateCompany.Enabled = true;
            }
            else
            {
                this.tbCompanyState.Text = "Deactivated";
                this.tbCompanyState.TextAlign = HorizontalAlignment.Center;
                this.tbCompanyState.BackColor = System.Drawing.Color.Red;

                // An inactive company can only be reactivated; the deactivate controls are left as
                // the caller set them.
                this.btnActivateCompany.Enabled = true;
            }

        }

        /// <summary>
        /// Turns off every edit control and action button but not the ticket box, the code box or
        /// the clean button, which stay usable in any state.
        /// </summary>
        public void disableControllers()
        {
            this.tbCompanyNewName.Enabled = false;
            this.tbDeactivateName.Enabled = false;
            this.cbChangeCountry.Enabled = false;

            this.btnChangeName.Enabled = false;
            this.btnDeactivateCompany.Enabled = false;
            this.btnChangeCountry.Enabled = false;
            this.btnActivateCompany.Enabled = false;
            // Credits are disabled too, so viewing them also requires a successful lookup first.
            this.btnViewCompanyCredits.Enabled = false;

        }
        /// <summary>
        /// Resets displayed results and the loaded entity; tbCompanyCode is left as typed so the
        /// same code can be checked again.
        /// </summary>
        public void clearControllers()
        {
            this.tbResult.Text = String.Empty;
            this.tbCompanyName.Text = String.Empty;
            this.tbCompanyState.Text = String.Empty;
            this.tbCompanyState.BackColor = Control.DefaultBackColor;
            this.tbResultAction.Text = String.Empty;
            this.tbTicket.Text = String.Empty;
            // Restores the designer's default deactivation prefix, the same text the activate
            // handler strips from names.
            this.tbDeactivateName.Text = "(EMPRESA INATIVA)";
            // Clears the country selection so a later country change cannot reuse the previous
            // company's choice.
            this.cbChangeCountry.SelectedItem = null;
            // Dropping the entity makes the handlers that check for it report "Get Company;" until
            // a new lookup succeeds.
            CompanyToProcess = null;
            this.tbCompanyNewName.Text = String.Empty;
        }



        /// <summary>
        /// Entry point of the workflow: loads the company that all other handlers act on and
        /// enables the controls that fit its state.
        /// </summary>
        private void btnCheckCode_Click(object sender, EventArgs e)
        {
            // Only an empty box is rejected here; whitespace-only text is passed to the repository
            // unchanged.
            if (!string.IsNullOrEmpty(this.tbCompanyCode.Text))
            {
                CompanyCode = this.tbCompanyCode.Text;
                // Replaces any previously loaded company, so changes made earlier on another
                // company are not carried over.
                CompanyToProcess = Company.Repository.GetCompanyByCode(CompanyCode);

                if (CompanyToProcess != null)
                {
                    this.tbResult.Text = "Success. Company Code exist.";
                    this.tbCompanyName.Text = CompanyToProcess.Name.ToString();

                    // Disables everything first because setCompanyState only enables, which would
                    // otherwise leave buttons from a previous company's state on.
                    this.disableControllers();
                    setCompanyState();

                    this.tbCompanyNewName.Enabled = true;
                    this.btnChangeName.Enabled = true;

                    this.cbChangeCountry.Enabled = true;
                    this.btnChangeCountry.Enabled = true;

                    // Preselects the company's current country; the items are plain country code
                    // strings from GetByCountries.
                    this.cbChangeCountry.SelectedItem = CompanyToProcess.CountryOriginCode;

                    this.btnViewCompanyCredits.Enabled = true;
                }
                else
                {
                    // Clears before disabling so the error message written below is not wiped by
                    // clearControllers.
                    this.clearControllers();
                    this.disableControllers();

                    this.tbResult.Text = "Error. Company Code doesn't exist.";

                }
            }
            else
            {
                this.tbResult.Text = "Insert Company code.";
            }


        }

        /// <summary>
        /// Replaces Name, LegalName and CommercialName with one trimmed value, then persists under
        /// the ticket.
        /// </summary>
        private void btnChangeName_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Are you sure you want to change Company name?", "Yes No", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {


                try
                {
                    // Trimmed so a name or ticket of only spaces counts as empty and is rejected
                    // below.
                    CompanyNewName = this.tbCompanyNewName.Text.Trim();
                    Ticket = this.tbTicket.Text.Trim();

                    if (!string.IsNullOrEmpty(CompanyNewName) && !string.IsNullOrEmpty(Ticket))
                    {

                        // All three name fields get the same value; a company with different legal
                        // and commercial names ends up with identical ones.
                        CompanyToProcess.Name = CompanyNewName;
                        CompanyToProcess.LegalName = CompanyNewName;
                        CompanyToProcess.CommercialName = CompanyNewName;

                        {
                            // This handler identifies its transaction with the entity type's full
                            // name, while the other handlers and helpers use this form's type
                            // name.
                            string identification = typeof(Company).FullName;


                            // Persist runs inside this using block, so it happens while the
                            // transaction is open; the transaction is disposed right after, even
                            // if Persist throws.
                            using (BusinessTransaction identificationTransaction =
                            new BusinessTransaction(
                                identification,
                                new ApplicationInfo()
                                {
                                    ClientApplicationName = CommonSettings.ApplicationName,
                                    ClientApplicationDateTime = DateTime.UtcNow
                                },
                                new SessionInfo()
                                {
                                    ResponsibleUser = CommonSettings.SystemUserCode,
                                    LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                                    CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                                },
                                new ProcessInfo(), false)
                            )
                            {
                                // The ticket is attached as the document identifier before
                                // Persist, with a fixed document type.
                                identificationTransaction.SetDocumentIdentifier(Ticket);
                                identificationTransaction.SetDocumentType("999");
                                CompanyToProcess.Persist();
                            }
                        }
                        this.tbResultAction.Text = "Success.";
                    }
                    else
                    {
                        // Checked in order, so when both are empty only the name message is shown.
                        if (String.IsNullOrEmpty(CompanyNewName))
                        {
                            this.tbResultAction.Text = "Insert New Name.";
                        }
                        else if (String.IsNullOrEmpty(Ticket))
                        {
                            this.tbResultAction.Text = "Insert Ticket.";
                        }
                    }


                }
                catch (Exception ex)
                {
                    // Any failure in the mutation or Persist lands here; the entity is then
                    // dropped, so a half-changed in-memory object is not reused and a new lookup
                    // is needed.
                    this.tbResultAction.Text = "Error." + ex.Message;
                    CompanyToProcess = null;
                }
            }
            else
            {
                this.tbResultAction.Text = "Action Canceled.";
            }

        }

        /// <summary>
        /// Prefixes each name field with the text in tbDeactivateName and marks the company
        /// inactive, then persists under the ticket.
        /// </summary>
        private void btnDeactivateCompany_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Are you sure you want to deactivate this Company?", "Yes No", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {


                try
                {

                    // The prefix box is trimmed, so the default text yields exactly "(EMPRESA
                    // INATIVA)" and the space is added during concatenation.
                    CompanyNewName = this.tbDeactivateName.Text.Trim();
                    Ticket = this.tbTicket.Text.Trim();

                    // Unlike the single-message branches elsewhere, the else branch here lists
                    // every missing input at once.
                    if (CompanyToProcess != null && !string.IsNullOrEmpty(CompanyNewName) && !string.IsNullOrEmpty(Ticket))
                    {


                        // Example: prefix "(EMPRESA INATIVA)" and Name "Acme" give "(EMPRESA
                        // INATIVA) Acme"; the activate handler removes "(EMPRESA INATIVA) " to get
                        // "Acme" back, but a custom prefix such as "OLD" gives "OLD Acme", which
                        // activation leaves in place.
                        CompanyToProcess.Name = CompanyNewName + " " + CompanyToProcess.Name;
                        CompanyToProcess.LegalName = CompanyNewName + " " + CompanyToProcess.LegalName;
                        CompanyToProcess.CommercialName = CompanyNewName + " " + CompanyToProcess.CommercialName;

                        // Set before persisting so the state change and the renamed fields go
                        // through the same Persist call.
                        CompanyToProcess.IsActive = false;


                        {
                            string identification = typeof(CompanyRepairOperations).FullName;


                            using (BusinessTransaction identificationTransaction =
                            new BusinessTransaction(
                                identification,
                                new ApplicationInfo()
                                {
                                    ClientApplicationName = CommonSettings.ApplicationName,
                                    ClientApplicationDateTime = DateTime.UtcNow
                                },
                                new SessionInfo()
                                {
                                    ResponsibleUser = CommonSettings.SystemUserCode,
                                    LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                                    CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                                },
                                new ProcessInfo(), false)
                            )
                            {
                                identificationTransaction.SetDocumentIdentifier(Ticket);
                                identificationTransaction.SetDocumentType("999");
                                CompanyToProcess.Persist();
                            }
                        }

                        this.tbResultAction.Text = "Success. The Company was deactivated and name Update.";

                        // Swaps the buttons to match the new inactive state; setCompanyState below
                        // only enables, so these disables must be done here.
                        this.tbDeactivateName.Enabled = false;
                        this.btnDeactivateCompany.Enabled = false;
                        this.btnActivateCompany.Enabled = true;

                        // Shows the prefixed name that was just saved.
                        this.tbCompanyName.Text = CompanyToProcess.Name.ToString();
                        setCompanyState();
                    }
                    else
                    {
                        // Starts an error list that the checks below append to, separated by
                        // semicolons.
                        this.tbResultAction.Text = "Errors Found: ";

                        if (CompanyToProcess == null)
                        {
                            this.tbResultAction.Text += "Get Company;";
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(CompanyNewName))
                            {
                                this.tbResultAction.Text += "Insert value to add Company Name;";
                            }
                            if (String.IsNullOrEmpty(Ticket))
                            {
                                this.tbResultAction.Text += "Insert Ticket;";
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    this.tbResultAction.Text = "Error." + ex.Message;
                    // Drops the entity after a failure, so the form needs a new lookup before
                    // further changes.
                    CompanyToProcess = null;
                }


            }
            else
            {
                this.tbResultAction.Text = "Action Canceled.";
            }


        }

        /// <summary>
        /// Opens the credits window for the loaded company without blocking this form; a ticket is
        /// required even though nothing is persisted here.
        /// </summary>
        private void ViewCompanyCredits_Click(object sender, EventArgs e)
        {
            // Cleared first so a message from an earlier action does not linger when the window
            // opens.
            this.tbResultAction.Text = String.Empty;
            Ticket = this.tbTicket.Text.Trim();

            if (CompanyToProcess != null && !string.IsNullOrEmpty(Ticket))
            {
                // Only the code and ticket are passed, not the entity, so the credits window works
                // from these two values.
                CompanyCredits companyCredits = new CompanyCredits(CompanyToProcess.Code, Ticket);
                companyCredits.Show();
            }
            else
            {
                this.tbResultAction.Text = "Errors Found: ";

                if (CompanyToProcess == null)
                {
                    this.tbResultAction.Text += "Get Company;";
                    // Returns early so a missing company is reported alone, without also checking
                    // the ticket.
                    return;
                }
                if (String.IsNullOrEmpty(Ticket))
                {
                    this.tbResultAction.Text += "Insert Ticket;";
                }

            }





        }
        /// <summary>
        /// Reverses deactivation: sets the company active and strips the default prefix from the
        /// three name fields, then persists.
        /// </summary>
        private void btnActivateCompany_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Are you sure you want to Activate this Company?", "Yes No", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {

                try
                {

                    Ticket = this.tbTicket.Text.Trim();

                    if (CompanyToProcess != null && !string.IsNullOrEmpty(Ticket))
                    {
                        // Set before the names are edited; both changes go to the same Persist
                        // call below.
                        CompanyToProcess.IsActive = true;


                        // Replace removes every occurrence of "(EMPRESA INATIVA) " including its
                        // trailing space, anywhere in the string, and leaves names without it
                        // unchanged.
                        CompanyToProcess.Name = CompanyToProcess.Name.Replace("(EMPRESA INATIVA) ", "");
                        CompanyToProcess.LegalName = CompanyToProcess.LegalName.Replace("(EMPRESA INATIVA) ", "");
                        CompanyToProcess.CommercialName = CompanyToProcess.CommercialName.Replace("(EMPRESA INATIVA) ", "");

                        {
                            string identification = typeof(CompanyRepairOperations).FullName;


                            using (BusinessTransaction identificationTransaction =
                            new BusinessTransaction(
                                identification,
                                new ApplicationInfo()
                                {
                                    ClientApplicationName = CommonSettings.ApplicationName,
                                    ClientApplicationDateTime = DateTime.UtcNow
                                },
                                new SessionInfo()
                                {
                                    ResponsibleUser = CommonSettings.SystemUserCode,
                                    LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                                    CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                                },
                                new ProcessInfo(), false)
                            )
                            {
                                identificationTransaction.SetDocumentIdentifier(Ticket);
                                identificationTransaction.SetDocumentType("999");
                                CompanyToProcess.Persist();
                            }
                        }

                        // The display shows the name after stripping, which is the value just
                        // persisted.
                        this.tbResultAction.Text = "The Company was activated with Success.";
                        this.tbCompanyName.Text = CompanyToProcess.Name.ToString();

                        // Repaints as active and enables the deactivate controls; the lines below
                        // then turn off the activate button, which setCompanyState does not touch.
                        setCompanyState();

                        this.btnActivateCompany.Enabled = false;
                        this.tbDeactivateName.Enabled = true;
                        this.btnDeactivateCompany.Enabled = true;
                    }
                    else
                    {
                        this.tbResultAction.Text = "Errors Found: ";

                        if (CompanyToProcess == null)
                        {
                            this.tbResultAction.Text += "Get Company;";
                        }
                        else if (String.IsNullOrEmpty(Ticket))
                        {


                            this.tbResultAction.Text += "Insert Ticket;";

                        }

                    }

                }
                catch (Exception ex)
                {
                    // Uses a colon after "Error" while the other handlers use a period; the entity
                    // is dropped as elsewhere.
                    this.tbResultAction.Text = "Error: " + ex.Message;
                    CompanyToProcess = null;
                }
            }
            else
            {
                this.tbResultAction.Text = "Action Canceled.";

            }


        }
        /// <summary>
        /// Moves the company's origin country, tender country and contact country to the selected
        /// code, looking up its version and norm from the reference cache.
        /// </summary>
        private void btnChangeCountry_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to Change Company Country?", "Yes No", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {


                try
                {
                    // With no selection, SelectedItem is null, so ToString throws and the catch
                    // block shows the exception message and drops the loaded company.
                    CompanyNewCountry = this.cbChangeCountry.SelectedItem.ToString();
                    Ticket = this.tbTicket.Text.Trim();

                    if (CompanyToProcess != null && !string.IsNullOrEmpty(CompanyNewCountry) && !string.IsNullOrEmpty(Ticket))
                    {
                        // Resolves the code to a full reference record; the persisted fields need
                        // its version and norm as well as the code.
                        LocationRefData country = CompanyRepairOperations.GetByCountryCode(CompanyNewCountry);

                        if (country == null)
                        {
                            // Thrown inside the try, so it surfaces as "Error.Invalid Country" and
                            // clears the loaded company.
                            throw new Exception("Invalid Country");
                        }

                        // Origin, tender and contact countries are all set to the same record, so
                        // differing values before the change become equal after it.
                        CompanyToProcess.CountryOriginCode = country.Code;
                        CompanyToProcess.CountryOriginVersion = country.Version;
                        CompanyToProcess.CountryOriginNorm = country.Norm;

                        CompanyToProcess.CountryTenderCode = country.Code;
                        CompanyToProcess.CountryTenderVersion = country.Version;
                        CompanyToProcess.CountryTenderNorm = country.Norm;

                        // Assumes the company's Contact is present; if it is null this throws and
                        // is reported through the catch block.
                        CompanyToProcess.Contact.CountryCode = country.Code;
                        CompanyToProcess.Contact.CountryVersion = country.Version;
                        CompanyToProcess.Contact.CountryNorm = country.Norm;


                        {
                            string identification = typeof(CompanyRepairOperations).FullName;


                            using (BusinessTransaction identificationTransaction =
                            new BusinessTransaction(
                                identification,
                                new ApplicationInfo()
                                {
                                    ClientApplicationName = CommonSettings.ApplicationName,
                                    ClientApplicationDateTime = DateTime.UtcNow
                                },
                                new SessionInfo()
                                {
                                    ResponsibleUser = CommonSettings.SystemUserCode,
                                    LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                                    CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                                },
                                new ProcessInfo(), false)
                            )
                            {
                                identificationTransaction.SetDocumentIdentifier(Ticket);
                                identificationTransaction.SetDocumentType("999");
                                CompanyToProcess.Persist();
                            }
                        }

                        this.tbResultAction.Text = "Company Country was changed with Success.";
                    }
                    else
                    {
                        this.tbResultAction.Text = "Errors Found: ";

                        if (CompanyToProcess == null)
                        {
                            this.tbResultAction.Text += "Get Company;";
                        }
                        else
                        {
                            // Reached only when a company is loaded; an empty selection string is
                            // reported here, though a null selection throws before this point.
                            if (String.IsNullOrEmpty(CompanyNewCountry))
                            {
                                this.tbResultAction.Text += "Insert value to add Company Name;";
                            }
                            if (String.IsNullOrEmpty(Ticket))
                            {
                                this.tbResultAction.Text += "Insert Ticket;";
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    this.tbResultAction.Text = "Error." + ex.Message;
                    CompanyToProcess = null;
                }
            }
            else
            {
                this.tbResultAction.Text = "Action Canceled.";
            }

        }

        /// <summary>
        /// Resets the form to the pre-lookup state; clearing comes first, and disabling afterwards
        /// leaves all action buttons off.
        /// </summary>
        private void btnClean_Click(object sender, EventArgs e)
        {
            this.clearControllers();
            this.disableControllers();
        }

        /// <summary>
        /// Wraps a single cache lookup in a system-user transaction and returns null when the cache
        /// has no match, which the country handler turns into an "Invalid Country" error.
        /// </summary>
        public static LocationRefData GetByCountryCode(string countryCode)
        {
            LocationRefData result = null;
            {
                string identification = typeof(CompanyRepairOperations).FullName;

                using (BusinessTransaction identificationTransaction =
                    new BusinessTransaction(
                        identification,
                        new ApplicationInfo()
                        {
                            ClientApplicationName = CommonSettings.ApplicationName,
                            ClientApplicationDateTime = DateTime.UtcNow
                        },
                        new SessionInfo()
                        {
                            ResponsibleUser = CommonSettings.SystemUserCode,
                            LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                            CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                        },
                        new ProcessInfo(), false)
                    )
                {
                    // The lookup runs inside the transaction scope; the result is returned after
                    // the transaction is disposed.
                    result = LocationRefDataCache.Instance.GetByCountryCode(countryCode);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the dropdown contents as country code strings, in the order the cache returns
        /// them.
        /// </summary>
        public static string[] GetByCountries()
        {
            List<string> countries = new List<string>();
            {
                string identification = typeof(CompanyRepairOperations).FullName;
                List<LocationRefData> result = null;
                using (BusinessTransaction identificationTransaction =
                    new BusinessTransaction(
                        identification,
                        new ApplicationInfo()
                        {
                            ClientApplicationName = CommonSettings.ApplicationName,
                            ClientApplicationDateTime = DateTime.UtcNow
                        },
                        new SessionInfo()
                        {
                            ResponsibleUser = CommonSettings.SystemUserCode,
                            LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                            CultureCode = System.Globalization.CultureInfo.CurrentCulture.Name
                        },
                        new ProcessInfo(), false)
                    )
                {
                    // Materialized with ToList inside the using block so the countries are read
                    // while the transaction is still open.
                    result = LocationRefDataCache.Instance.GetCountries().ToList();
                }

                // An empty list is treated the same as a failure: the method throws rather than
                // returning an empty array.
                if (result != null && result.Count > 0)
                {
                    foreach (var country in result)
                    {
                        // Only the code is kept, so the dropdown shows codes and the country
                        // handler must look the full record up again.
                        countries.Add(country.Code);
                    }
                }
                else
                {
                    throw new Exception("Problem occurred loading Countries.");
                }

            }
            return countries.ToArray();
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Holds designer components to dispose with the form; it is assigned in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called through Dispose rather
            // than a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Base disposal runs in every case so the form's own handles are released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.tbResultAction = new System.Windows.Forms.TextBox();
            this.lblResultAction = new System.Windows.Forms.Label();
            this.tbCompanyCode = new System.Windows.Forms.TextBox();
            this.tbDeactivateName = new System.Windows.Forms.TextBox();
            this.cbChangeCountry = new System.Windows.Forms.ComboBox();
            this.btnCheckCode = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.lblCompanyState = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbCompanyNewName = new System.Windows.Forms.TextBox();
            this.btnChangeName = new System.Windows.Forms.Button();
            this.btnDeactivateCompany = new System.Windows.Forms.Button();
            this.btnActivateCompany = new System.Windows.Forms.Button();
            this.btnViewCompanyCredits = new System.Windows.Forms.Button();
            this.btnChangeCountry = new System.Windows.Forms.Button();
            this.tbResult = new System.Windows.Forms.TextBox();
            this.tbCompanyState = new System.Windows.Forms.TextBox();
            this.tbCompanyName = new System.Windows.Forms.TextBox();
            this.lblAddValueToName = new System.Windows.Forms.Label();
            this.lblNewName = new System.Windows.Forms.Label();
            this.lblNewCountry = new System.Windows.Forms.Label();
            this.lblTicket = new System.Windows.Forms.Label();
            this.tbTicket = new System.Windows.Forms.TextBox();
            this.btnClean = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(61, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 23;
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(26, 18);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(79, 13);
            this.lblCompany.TabIndex = 20;
            this.lblCompany.Text = "CompanyCode:";
            // 
            // tbCompanyCode
            // 
            this.tbCompanyCode.Location = new System.Drawing.Point(114, 15);
            this.tbCompanyCode.Name = "tbCompanyCode";
            this.tbCompanyCode.Size = new System.Drawing.Size(122, 20);
            this.tbCompanyCode.TabIndex = 19;
            // 
            // btnCheckCode
            // 
            this.btnCheckCode.Location = new System.Drawing.Point(242, 13);
            this.btnCheckCode.Name = "btnCheckCode";
            this.btnCheckCode.Size = new System.Drawing.Size(75, 23);
            this.btnCheckCode.TabIndex = 18;
            this.btnCheckCode.Text = "Check";
            this.btnCheckCode.UseVisualStyleBackColor = true;
            this.btnCheckCode.Click += new System.EventHandler(this.btnCheckCode_Click);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(25, 47);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(40, 13);
            this.lblResult.TabIndex = 22;
            this.lblResult.Text = "Result:";
            // 
            // tbResult
            // 
            this.tbResult.Location = new System.Drawing.Point(67, 44);
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.Size = new System.Drawing.Size(250, 20);
            this.tbResult.TabIndex = 24;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(25, 72);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(40, 13);
            this.lblCompanyName.TabIndex = 22;
            this.lblCompanyName.Text = "Name:";
            // 
            // tbCompanyName
            // 
            this.tbCompanyName.Location = new System.Drawing.Point(67, 69);
            this.tbCompanyName.Name = "tbCompanyName";
            this.tbCompanyName.ReadOnly = true;
            this.tbCompanyName.Size = new System.Drawing.Size(200, 20);
            this.tbCompanyName.TabIndex = 24;
            // 
            // lblCompanyState
            // 
            this.lblCompanyState.AutoSize = true;
            this.lblCompanyState.Location = new System.Drawing.Point(25, 97);
            this.lblCompanyState.Name = "lblCompanyState";
            this.lblCompanyState.Size = new System.Drawing.Size(40, 13);
            this.lblCompanyState.TabIndex = 22;
            this.lblCompanyState.Text = "State:";
            // 
            // tbCompanyState
            // 
            this.tbCompanyState.Location = new System.Drawing.Point(67, 94);
            this.tbCompanyState.Name = "tbCompanyState";
            this.tbCompanyState.ReadOnly = true;
            this.tbCompanyState.Size = new System.Drawing.Size(200, 20);
            this.tbCompanyState.TabIndex = 24;
            // 
            // lblTicket
            // 
            this.lblTicket.AutoSize = true;
            this.lblTicket.Location = new System.Drawing.Point(54, 23);
            this.lblTicket.Name = "lblTicket";
            this.lblTicket.Size = new System.Drawing.Size(40, 13);
            this.lblTicket.TabIndex = 14;
            this.lblTicket.Text = "Ticket:";
            // 
            // tbTicket
            // 
            this.tbTicket.Location = new System.Drawing.Point(99, 20);
            this.tbTicket.Name = "tbTicket";
            this.tbTicket.Size = new System.Drawing.Size(151, 20);
            this.tbTicket.TabIndex = 15;
            // 
            // lblNewName
            // 
            this.lblNewName.AutoSize = true;
            this.lblNewName.Location = new System.Drawing.Point(12, 50);
            this.lblNewName.Name = "lblNewName";
            this.lblNewName.Size = new System.Drawing.Size(63, 13);
            this.lblNewName.TabIndex = 13;
            this.lblNewName.Text = "New Name:";
            // 
            // tbCompanyNewName
            // 
            this.tbCompanyNewName.Enabled = false;
            this.tbCompanyNewName.Location = new System.Drawing.Point(11, 67);
            this.tbCompanyNewName.Name = "tbCompanyNewName";
            this.tbCompanyNewName.Size = new System.Drawing.Size(179, 20);
            this.tbCompanyNewName.TabIndex = 5;
            // 
            // btnChangeName
            // 
            this.btnChangeName.Enabled = false;
            this.btnChangeName.Location = new System.Drawing.Point(196, 67);
            this.btnChangeName.Name = "btnChangeName";
            this.btnChangeName.Size = new System.Drawing.Size(115, 23);
            this.btnChangeName.TabIndex = 4;
            this.btnChangeName.Text = "Change Name";
            this.btnChangeName.UseVisualStyleBackColor = true;
            this.btnChangeName.Click += new System.EventHandler(this.btnChangeName_Click);
            // 
            // lblAddValueToName
            // 
            this.lblAddValueToName.AutoSize = true;
            this.lblAddValueToName.Location = new System.Drawing.Point(12, 91);
            this.lblAddValueToName.Name = "lblAddValueToName";
            this.lblAddValueToName.Size = new System.Drawing.Size(148, 13);
            this.lblAddValueToName.TabIndex = 12;
            this.lblAddValueToName.Text = "Value to add Company Name:";
            // 
            // tbDeactivateName
            // 
            this.tbDeactivateName.Enabled = false;
            this.tbDeactivateName.Location = new System.Drawing.Point(11, 108);
            this.tbDeactivateName.Name = "tbDeactivateName";
            this.tbDeactivateName.Size = new System.Drawing.Size(179, 20);
            this.tbDeactivateName.TabIndex = 6;
            this.tbDeactivateName.Text = "(EMPRESA INATIVA)";
            // 
            // btnDeactivateCompany
            // 
            this.btnDeactivateCompany.Enabled = false;
            this.btnDeactivateCompany.Location = new System.Drawing.Point(196, 106);
            this.btnDeactivateCompany.Name = "btnDeactivateCompany";
            this.btnDeactivateCompany.Size = new System.Drawing.Size(115, 23);
            this.btnDeactivateCompany.TabIndex = 3;
            this.btnDeactivateCompany.Text = "Deactivate Company";
            this.btnDeactivateCompany.UseVisualStyleBackColor = true;
            this.btnDeactivateCompany.Click += new System.EventHandler(this.btnDeactivateCompany_Click);
            // 
            // lblNewCountry
            // 
            this.lblNewCountry.AutoSize = true;
            this.lblNewCountry.Location = new System.Drawing.Point(12, 140);
            this.lblNewCountry.Name = "lblNewCountry";
            this.lblNewCountry.Size = new System.Drawing.Size(63, 13);
            this.lblNewCountry.TabIndex = 13;
            this.lblNewCountry.Text = "New Country:";
            // 
            // cbChangeCountry
            // 
            this.cbChangeCountry.Enabled = false;
            this.cbChangeCountry.Location = new System.Drawing.Point(11, 155);
            this.cbChangeCountry.Name = "cbChangeCountry";
            this.cbChangeCountry.Size = new System.Drawing.Size(179, 20);
            this.cbChangeCountry.TabIndex = 6;
            // 
            // btnChangeCountry
            // 
            this.btnChangeCountry.Enabled = false;
            this.btnChangeCountry.Location = new System.Drawing.Point(196, 155);
            this.btnChangeCountry.Name = "btnChangeCountry";
            this.btnChangeCountry.Size = new System.Drawing.Size(115, 23);
            this.btnChangeCountry.TabIndex = 3;
            this.btnChangeCountry.Text = "Change Country";
            this.btnChangeCountry.UseVisualStyleBackColor = true;
            this.btnChangeCountry.Click += new System.EventHandler(this.btnChangeCountry_Click);
            // 
            // btnActivateCompany
            // 
            this.btnActivateCompany.Enabled = false;
            this.btnActivateCompany.Location = new System.Drawing.Point(20, 190);
            this.btnActivateCompany.Name = "btnActivateCompany";
            this.btnActivateCompany.Size = new System.Drawing.Size(115, 23);
            this.btnActivateCompany.TabIndex = 3;
            this.btnActivateCompany.Text = "Activate Company";
            this.btnActivateCompany.UseVisualStyleBackColor = true;
            this.btnActivateCompany.Click += new System.EventHandler(this.btnActivateCompany_Click);
            // 
            // btnViewCompanyCredits
            // 
            this.btnViewCompanyCredits.Enabled = false;
            this.btnViewCompanyCredits.Location = new System.Drawing.Point(170, 190);
            this.btnViewCompanyCredits.Name = "btnViewCompanyCredits";
            this.btnViewCompanyCredits.Size = new System.Drawing.Size(115, 23);
            this.btnViewCompanyCredits.TabIndex = 3;
            this.btnViewCompanyCredits.Text = "View Credits";
            this.btnViewCompanyCredits.UseVisualStyleBackColor = true;
            this.btnViewCompanyCredits.Click += new System.EventHandler(this.ViewCompanyCredits_Click);
            // 
            // lblResultAction
            // 
            this.lblResultAction.AutoSize = true;
            this.lblResultAction.Location = new System.Drawing.Point(16, 220);
            this.lblResultAction.Name = "lblResultAction";
            this.lblResultAction.Size = new System.Drawing.Size(89, 13);
            this.lblResultAction.TabIndex = 9;
            this.lblResultAction.Text = "Operation Result:";
            // 
            // tbResultAction
            // 
            this.tbResultAction.Location = new System.Drawing.Point(10, 235);
            this.tbResultAction.Multiline = true;
            this.tbResultAction.Name = "tbResultAction";
            this.tbResultAction.ReadOnly = true;
            this.tbResultAction.Size = new System.Drawing.Size(301, 70);
            this.tbResultAction.TabIndex = 11;
            // 
            // btnClean
            // 
            this.btnClean.Location = new System.Drawing.Point(98, 430);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(115, 23);
            this.btnClean.TabIndex = 25;
            this.btnClean.Text = "CleanAll";
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbTicket);
            this.groupBox1.Controls.Add(this.lblTicket);
            this.groupBox1.Controls.Add(this.lblNewName);
            this.groupBox1.Controls.Add(this.lblNewCountry);
            this.groupBox1.Controls.Add(this.lblAddValueToName);
            this.groupBox1.Controls.Add(this.tbResultAction);
            this.groupBox1.Controls.Add(this.lblResultAction);
            this.groupBox1.Controls.Add(this.tbDeactivateName);
            this.groupBox1.Controls.Add(this.cbChangeCountry);
            this.groupBox1.Controls.Add(this.tbCompanyNewName);
            this.groupBox1.Controls.Add(this.btnChangeName);
            this.groupBox1.Controls.Add(this.btnDeactivateCompany);
            this.groupBox1.Controls.Add(this.btnChangeCountry);
            this.groupBox1.Controls.Add(this.btnActivateCompany);
            this.groupBox1.Controls.Add(this.btnViewCompanyCredits);
            this.groupBox1.Location = new System.Drawing.Point(6, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(319, 308);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Operations";
            // 
            // CompanyRepairOperations
            // 
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 460);
            this.Controls.Add(this.btnClean);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.tbCompanyCode);
            this.Controls.Add(this.btnCheckCode);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblCompanyState);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbResult);
            this.Controls.Add(this.tbCompanyState);
            this.Controls.Add(this.tbCompanyName);
            this.Name = "CompanyRepairOperations";
            this.Text = "CompanyRepairOperations";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer-created controls; label3 has a zero width and no text, so it shows nothing.
        /// </summary>
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.TextBox tbResultAction;
        private System.Windows.Forms.Label lblResultAction;
        private System.Windows.Forms.TextBox tbCompanyCode;
        /// <summary>
        /// Starts with the default deactivation prefix, which clearControllers writes back on each
        /// reset.
        /// </summary>
        private System.Windows.Forms.TextBox tbDeactivateName;
        /// <summary>
        /// Items are plain country code strings added in the constructor; its selection is read as
        /// a string in the country handler.
        /// </summary>
        private System.Windows.Forms.ComboBox cbChangeCountry;
        private System.Windows.Forms.Button btnCheckCode;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Label lblCompanyState;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbCompanyNewName;
        private System.Windows.Forms.Button btnChangeName;
        private System.Windows.Forms.Button btnDeactivateCompany;
        private System.Windows.Forms.Button btnActivateCompany;
        private System.Windows.Forms.Button btnViewCompanyCredits;
        private System.Windows.Forms.Button btnChangeCountry;
        private System.Windows.Forms.TextBox tbResult;
        private System.Windows.Forms.TextBox tbCompanyState;
        private System.Windows.Forms.TextBox tbCompanyName;
        private System.Windows.Forms.Label lblNewName;
        private System.Windows.Forms.Label lblNewCountry;
        private System.Windows.Forms.Label lblAddValueToName;
        /// <summary>
        /// The ticket box is never disabled by the handlers, so a ticket can be typed at any point.
        /// </summary>
        private System.Windows.Forms.TextBox tbTicket;
        private System.Windows.Forms.Label lblTicket;
        /// <summary>
        /// Always enabled; it runs clearControllers and then disableControllers.
        /// </summary>
        private System.Windows.Forms.Button btnClean;

        #endregion
    }
}
