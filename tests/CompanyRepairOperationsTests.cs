/*
 * xUnit tests that drive the company repair window through its private controls, which they reach
 * by reflection. They check the text it shows, which operation buttons are enabled, the companies
 * read back through Company.Repository and the lines in Data/Transactions.txt. Before each test
 * the constructor copies ShippedData over Data and deletes the log, and Dispose afterwards
 * disposes every open form. Parallel runs are turned off for the assembly because every test
 * rewrites the same Data folder. Confirmation boxes are answered by a timer that finds the box
 * while the button's click is still running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneDex.Database.Community.Migration.Companies.DataRepairs;
using AlneDex.Entities.Community.Companies;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test starts from the shipped data and works the window as an operator would.
    public class CompanyRepairOperationsTests : IDisposable
    {
        /// <summary>
        /// The folder the constructor resets and AssertRecorded reads Transactions.txt from.
        /// </summary>
        private static readonly string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        private readonly CompanyRepairOperations window;

        public CompanyRepairOperationsTests()
        {
            Directory.CreateDirectory(data);
            // Copying with overwrite set replaces files changed by an earlier test, but files that
            // ShippedData lacks are left alone, which is why the transaction log is deleted on the
            // next line; File.Delete does nothing when the file is absent.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ShippedData")))
            {
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
            }
            File.Delete(Path.Combine(data, "Transactions.txt"));

            // The window is shown because Button.PerformClick only clicks a button that can be
            // selected, that is visible and enabled, and because Dispose finds it through
            // Application.OpenForms.
            this.window = new CompanyRepairOperations();
            this.window.Show();
        }

        public void Dispose()
        {
            // OpenForms is copied to a list first because disposing a form removes it from that
            // collection, which would break the enumeration; this also disposes any CompanyCredits
            // window a test opened.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A misspelt name makes GetField return null and the call throw NullReferenceException,
        /// and a wrong T throws InvalidCastException, so a renamed control fails the test at once.
        /// </summary>
        private T Field<T>(string name) =>
            (T)typeof(CompanyRepairOperations).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.window);

        private string Text(string name) => this.Field<TextBox>(name).Text;

        private void Type(string name, string text) => this.Field<TextBox>(name).Text = text;

        /// <summary>
        /// Types a code and presses the check button; the asserts that follow read what that check
        /// wrote into the result, name and state boxes.
        /// </summary>
        private void Check(string code)
        {
            this.Type("tbCompanyCode", code);
            this.Field<Button>("btnCheckCode").PerformClick();
        }

        // Clicks the button and answers its "Are you sure ...?" box with Yes or No.
        private void Click(string button, string answer)
        {
            // PerformClick does not return while the modal box is open, so the answer has to come
            // from a Windows Forms timer, whose Tick keeps running inside the box's message loop
            // and polls every 50 ms.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The box is recognised only by the type name MessageBoxForm; until such a
                    // form appears, each tick does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        timer.Stop();
                        // The ampersand is removed so that a mnemonic caption such as "&Yes" still
                        // matches "Yes"; First throws if no button has the answer as its caption.
                        box.Controls.OfType<Button>().First(choice => choice.Text.Replace("&", "") == answer).PerformClick();
                    }
                };
                timer.Start();
                // The timer is started before the click so that it is already running when the box
                // opens; if no box opens, disposing the timer at the end of the using block stops
                // it.
                this.Field<Button>(button).PerformClick();
            }
        }

        /// <summary>
        /// The order is fixed, so { true, true, true, false, true } means change name, deactivate
        /// and change country enabled, activate disabled and credits enabled.
        /// </summary>
        private bool[] Operations() =>
            new[] { "btnChangeName", "btnDeactivateCompany", "btnChangeCountry", "btnActivateCompany", "btnViewCompanyCredits" }
                .Select(button => this.Field<Button>(button).Enabled).ToArray();

        private static void AssertRecorded(string ticket, string code)
        {
            // Only the end of a line is matched, with fields SUPPORT and 999 before the ticket and
            // the code, separated by tabs; the fields before them are ignored, and a missing log
            // file makes ReadAllLines throw, so the test fails.
            Assert.Contains(File.ReadAllLines(Path.Combine(data, "Transactions.txt")), line => line.EndsWith("\tSUPPORT\t999\t" + ticket + "\t" + code));
        }

        [Fact]
        public void StartListsEveryCountryAndFailsWithoutAny()
        {
            // Besides matching the codes, the combo has to hold them in exactly this order.
            Assert.Equal(new[] { "PT", "ES", "FR", "DE", "GB", "BR" }, this.Field<ComboBox>("cbChangeCountry").Items.Cast<string>());

            // Emptying Countries.xml affects this test only, since the next test's constructor
            // copies the file again; Assert.Throws needs the exact type Exception, so a subclass
            // would fail it.
            File.WriteAllText(Path.Combine(data, "Countries.xml"), "<Countries />");
            Assert.Equal("Problem occurred loading Countries.", Assert.Throws<Exception>(() => new CompanyRepairOperations()).Message);
        }

        [Fact]
        public void CheckShowsTheCompany()
        {
            // 500200 is checked first and is deactivated, so the Active state, green colour and
            // button pattern below must come from the second check and not be left over from the
            // first.
            this.Check("500200");
            this.Check("500100");

            Assert.Equal("Success. Company Code exist.", this.Text("tbResult"));
            Assert.Equal("Construções Alfa, Lda", this.Text("tbCompanyName"));
            Assert.Equal("Active", this.Text("tbCompanyState"));
            Assert.Equal(Color.Green, this.Field<TextBox>("tbCompanyState").BackColor);
            Assert.Equal(new[] { true, true, true, false, true }, this.Operations());
            Assert.Equal("PT", this.Field<ComboBox>("cbChangeCountry").SelectedItem);
        }

        [Fact]
        public void CheckWithoutAKnownCode()
        {
            // An empty code gives its own message instead of the not-found one.
            this.Check("");
            Assert.Equal("Insert Company code.", this.Text("tbResult"));

            // 500100 is checked first so that the asserts below show that a failed check clears
            // the name, state and buttons left by a good one.
            this.Check("500100");
            this.Check("999999");
            Assert.Equal("Error. Company Code doesn't exist.", this.Text("tbResult"));
            Assert.Equal("", this.Text("tbCompanyName"));
            Assert.Equal("", this.Text("tbCompanyState"));
            Assert.DoesNotContain(true, this.Operations());
        }

        [Fact]
        public void ChangeNameSavesTheNewName()
        {
            this.Check("500100");
            this.Type("tbCompanyNewName", "Alfa Nova, Lda");
            this.Type("tbTicket", "T-101");
            this.Click("btnChangeName", "Yes");

            Assert.Equal("Success.", this.Text("tbResultAction"));
            Company saved = Company.Repository.GetCompanyByCode("500100");
            // One new name overwrites Name, LegalName and CommercialName alike.
            Assert.Equal(new[] { "Alfa Nova, Lda", "Alfa Nova, Lda", "Alfa Nova, Lda" }, new[] { saved.Name, saved.LegalName, saved.CommercialName });
            AssertRecorded("T-101", "500100");
        }

        [Fact]
        public void DeactivateMarksTheNames()
        {
            // 500300 starts active; its three names still differ after deactivation because each
            // keeps its own text after the prefix.
            this.Check("500300");
            this.Type("tbTicket", "T-102");
            this.Click("btnDeactivateCompany", "Yes");

            Assert.Equal("Success. The Company was deactivated and name Update.", this.Text("tbResultAction"));
            Assert.Equal("Deactivated", this.Text("tbCompanyState"));
            Assert.Equal(Color.Red, this.Field<TextBox>("tbCompanyState").BackColor);
            // After deactivation, activate and deactivate swap places and the other buttons stay
            // enabled.
            Assert.Equal(new[] { true, false, true, true, true }, this.Operations());
            Company saved = Company.Repository.GetCompanyByCode("500300");
            Assert.False(saved.IsActive);
            Assert.Equal(new[] { "(EMPRESA INATIVA) Gama Trading Ltd", "(EMPRESA INATIVA) Gama Trading Limited", "(EMPRESA INATIVA) Gama Trading" },
                new[] { saved.Name, saved.LegalName, saved.CommercialName });
            AssertRecorded("T-102", "500300");
        }

        [Fact]
        public void ActivateUnmarksTheNames()
        {
            // 500200 ships deactivated, as the next assert confirms, so this test runs the
            // opposite path to the deactivation test.
            this.Check("500200");
            Assert.Equal("Deactivated", this.Text("tbCompanyState"));
            this.Type("tbTicket", "T-103");
            this.Click("btnActivateCompany", "Yes");

            Assert.Equal("The Company was activated with Success.", this.Text("tbResultAction"));
            Assert.Equal("Active", this.Text("tbCompanyState"));
            Assert.Equal(new[] { true, true, true, false, true }, this.Operations());
            Company saved = Company.Repository.GetCompanyByCode("500200");
            Assert.True(saved.IsActive);
            // The names come back without the "(EMPRESA INATIVA)" prefix, and CommercialName keeps
            // its shorter form.
            Assert.Equal(new[] { "Beta Serviços, SA", "Beta Serviços, SA", "Beta" }, new[] { saved.Name, saved.LegalName, saved.CommercialName });
            AssertRecorded("T-103", "500200");
        }

        [Fact]
        public void ChangeCountrySetsOriginTenderAndContact()
        {
            this.Check("500100");
            this.Field<ComboBox>("cbChangeCountry").SelectedItem = "GB";
            this.Type("tbTicket", "T-104");
            this.Click("btnChangeCountry", "Yes");

            Assert.Equal("Company Country was changed with Success.", this.Text("tbResultAction"));
            Company saved = Company.Repository.GetCompanyByCode("500100");
            // A single country choice sets nine fields, the code, version and norm of origin,
            // tender and contact, all to the same three values.
            Assert.Equal(new[] { "GB", "3", "ISO3166-1", "GB", "3", "ISO3166-1", "GB", "3", "ISO3166-1" },
                new[] { saved.CountryOriginCode, saved.CountryOriginVersion, saved.CountryOriginNorm,
                    saved.CountryTenderCode, saved.CountryTenderVersion, saved.CountryTenderNorm,
                    saved.Contact.CountryCode, saved.Contact.CountryVersion, saved.Contact.CountryNorm });
            AssertRecorded("T-104", "500100");
        }

        [Fact]
        public void ViewCreditsListsTheCompanysCredits()
        {
            this.Check("500100");
            // Without a ticket the button reports the error and opens no credits window.
            this.Field<Button>("btnViewCompanyCredits").PerformClick();
            Assert.Equal("Errors Found: Insert Ticket;", this.Text("tbResultAction"));
            Assert.Empty(Application.OpenForms.OfType<CompanyCredits>());

            this.Type("tbTicket", "T-105");
            this.Field<Button>("btnViewCompanyCredits").PerformClick();

            // Single fails if the click opened no credits window or more than one; Controls is
            // indexed by control Name, which the designer code sets to dgvCredits.
            DataGridView grid = (DataGridView)Application.OpenForms.OfType<CompanyCredits>().Single().Controls["dgvCredits"];
            Assert.Equal(new[] { "Annual plan", "Support bonus" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["Description"].Value));
            // The expected values are boxed ints because each cell's Value is an object.
            Assert.Equal(new object[] { 100, 25 }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["Quantity"].Value));
        }

        [Fact]
        public void CleanAllClearsEverything()
        {
            this.Check("500100");
            this.Type("tbCompanyNewName", "Alfa Nova, Lda");
            this.Type("tbTicket", "T-106");
            this.Field<Button>("btnClean").PerformClick();

            // tbDeactivateName is the one box that cleaning refills with the prefix text instead
            // of emptying.
            Assert.Equal(new[] { "", "", "", "", "", "(EMPRESA INATIVA)" },
                new[] { "tbResult", "tbCompanyName", "tbCompanyState", "tbTicket", "tbCompanyNewName", "tbDeactivateName" }.Select(this.Text));
            Assert.Null(this.Field<ComboBox>("cbChangeCountry").SelectedItem);
            Assert.DoesNotContain(true, this.Operations());
        }

        [Fact]
        public void OperationsRefuseWithoutConfirmationTicketOrName()
        {
            this.Check("500100");
            this.Type("tbTicket", "T-107");
            this.Type("tbCompanyNewName", "Alfa Nova, Lda");
            // A "No" answer cancels each operation even though a ticket and a new name are filled
            // in.
            foreach (string button in new[] { "btnChangeName", "btnDeactivateCompany", "btnChangeCountry" })
            {
                this.Click(button, "No");
                Assert.Equal("Action Canceled.", this.Text("tbResultAction"));
            }

            // With the ticket cleared, change name gives its own short message, while deactivate
            // and change country use the collected "Errors Found:" form.
            this.Type("tbTicket", "");
            this.Click("btnChangeName", "Yes");
            Assert.Equal("Insert Ticket.", this.Text("tbResultAction"));
            foreach (string button in new[] { "btnDeactivateCompany", "btnChangeCountry" })
            {
                this.Click(button, "Yes");
                Assert.Equal("Errors Found: Insert Ticket;", this.Text("tbResultAction"));
            }

            // The ticket is still empty here, so getting the name message shows that change name
            // checks the name before the ticket.
            this.Type("tbCompanyNewName", "");
            this.Click("btnChangeName", "Yes");
            Assert.Equal("Insert New Name.", this.Text("tbResultAction"));

            // Activate is enabled only for a deactivated company, so 500200 is checked to put it
            // through the same refusals.
            this.Check("500200");
            this.Click("btnActivateCompany", "No");
            Assert.Equal("Action Canceled.", this.Text("tbResultAction"));
            this.Click("btnActivateCompany", "Yes");
            Assert.Equal("Errors Found: Insert Ticket;", this.Text("tbResultAction"));

            // None of the refused operations may save, so no log was written and 500100 keeps its
            // shipped name.
            Assert.False(File.Exists(Path.Combine(data, "Transactions.txt")));
            Assert.Equal("Construções Alfa, Lda", Company.Repository.GetCompanyByCode("500100").Name);
        }
    }
}
