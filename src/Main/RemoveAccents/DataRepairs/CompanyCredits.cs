/*
 * A read-only window that lists one company's credits. The constructor builds the controls, shows
 * the code and ticket it was given, and binds the grid to the list that GetCredits returns.
 * GetCredits looks the company up inside a BusinessTransaction made for the configured system user
 * and company. That transaction is disposed before the list is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneDex.Entities.Community.Companies;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;

namespace AlneDex.Database.Community.Migration.Companies.DataRepairs
{
    public class CompanyCredits : Form
    {
        /// <summary>
        /// InitializeComponent has to run first because it creates the boxes and the grid set
        /// below; the ticket is only displayed and plays no part in the lookup.
        /// </summary>
        public CompanyCredits(string companyCode, string ticket)
        {
            this.InitializeComponent();

            this.tbCompanyCode.Text = companyCode;
            this.tbTicket.Text = ticket;
            this.dgvCredits.DataSource = GetCredits(companyCode);
        }

        public static List<CompanyCredit> GetCredits(string companyCode)
        {
            List<CompanyCredit> result = null;
            {
                string identification = typeof(CompanyCredits).FullName;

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
                    // The using block disposes the transaction even when this lookup throws.
                    result = Company.Repository.GetCompanyByCode(companyCode).Credits;
                }
            }
            return result;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblCompany = new System.Windows.Forms.Label();
            this.tbCompanyCode = new System.Windows.Forms.TextBox();
            this.lblTicket = new System.Windows.Forms.Label();
            this.tbTicket = new System.Windows.Forms.TextBox();
            this.dgvCredits = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCredits)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(12, 15);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Text = "CompanyCode:";
            // 
            // tbCompanyCode
            // 
            this.tbCompanyCode.Location = new System.Drawing.Point(100, 12);
            this.tbCompanyCode.Name = "tbCompanyCode";
            this.tbCompanyCode.ReadOnly = true;
            this.tbCompanyCode.Size = new System.Drawing.Size(122, 20);
            // 
            // lblTicket
            // 
            this.lblTicket.AutoSize = true;
            this.lblTicket.Location = new System.Drawing.Point(12, 41);
            this.lblTicket.Name = "lblTicket";
            this.lblTicket.Text = "Ticket:";
            // 
            // tbTicket
            // 
            this.tbTicket.Location = new System.Drawing.Point(100, 38);
            this.tbTicket.Name = "tbTicket";
            this.tbTicket.ReadOnly = true;
            this.tbTicket.Size = new System.Drawing.Size(122, 20);
            // 
            // dgvCredits
            // 
            this.dgvCredits.AllowUserToAddRows = false;
            this.dgvCredits.AllowUserToDeleteRows = false;
            this.dgvCredits.Location = new System.Drawing.Point(12, 68);
            this.dgvCredits.Name = "dgvCredits";
            this.dgvCredits.ReadOnly = true;
            this.dgvCredits.Size = new System.Drawing.Size(380, 200);
            // 
            // CompanyCredits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 280);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.tbCompanyCode);
            this.Controls.Add(this.lblTicket);
            this.Controls.Add(this.tbTicket);
            this.Controls.Add(this.dgvCredits);
            this.Name = "CompanyCredits";
            this.Text = "CompanyCredits";
            ((System.ComponentModel.ISupportInitialize)(this.dgvCredits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.TextBox tbCompanyCode;
        private System.Windows.Forms.Label lblTicket;
        private System.Windows.Forms.TextBox tbTicket;
        private System.Windows.Forms.DataGridView dgvCredits;
    }
}
