// Stand-in for the product maker's company entity: companies are kept in Data/Companies.xml beside
// the program, and each save made inside a BusinessTransaction is recorded in Data/Transactions.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Fenlalio.CommonLibrary.BusinessTransactions;

namespace AlneDex.Entities.Community.Companies
{
    public class Company
    {
        public static CompanyRepository Repository { get; } = new CompanyRepository();

        public string Code { get; set; }
        public string Name { get; set; }
        public string LegalName { get; set; }
        public string CommercialName { get; set; }
        public bool IsActive { get; set; }

        public string CountryOriginCode { get; set; }
        public string CountryOriginVersion { get; set; }
        public string CountryOriginNorm { get; set; }
        public string CountryTenderCode { get; set; }
        public string CountryTenderVersion { get; set; }
        public string CountryTenderNorm { get; set; }

        public Contact Contact { get; set; } = new Contact();
        public List<CompanyCredit> Credits { get; set; } = new List<CompanyCredit>();

        public void Persist()
        {
            List<Company> companies = Repository.Load();
            companies[companies.FindIndex(company => company.Code == this.Code)] = this;
            Repository.Save(companies);

            if (BusinessTransaction.Current != null)
            {
                File.AppendAllText(CompanyRepository.DataFile("Transactions.txt"), BusinessTransaction.Current + "\t" + this.Code + Environment.NewLine);
            }
        }
    }

    public class Contact
    {
        public string CountryCode { get; set; }
        public string CountryVersion { get; set; }
        public string CountryNorm { get; set; }
    }

    public class CompanyCredit
    {
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public int Quantity { get; set; }
    }

    public class CompanyRepository
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<Company>), new XmlRootAttribute("Companies"));

        public Company GetCompanyByCode(string code)
        {
            return this.Load().FirstOrDefault(company => company.Code == code);
        }

        internal static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        internal List<Company> Load()
        {
            using (FileStream stream = File.OpenRead(DataFile("Companies.xml")))
            {
                return (List<Company>)serializer.Deserialize(stream);
            }
        }

        internal void Save(List<Company> companies)
        {
            using (FileStream stream = File.Create(DataFile("Companies.xml")))
            {
                serializer.Serialize(stream, companies);
            }
        }
    }
}
