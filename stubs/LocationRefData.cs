// Stand-in for the product maker's reference-data library: countries are read from Data/Countries.xml.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using AlneDex.Entities.Community.Companies;
using Fenlalio.ReferenceData.Entities.Core;

namespace Fenlalio.ReferenceData.Entities.Core
{
    public class LocationRefData
    {
        public string Code { get; set; }
        public string Version { get; set; }
        public string Norm { get; set; }
    }
}

namespace AlneDex.ReferenceData.Entities.Client.Helpers
{
    public class LocationRefDataCache
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<LocationRefData>), new XmlRootAttribute("Countries"));

        public static LocationRefDataCache Instance { get; } = new LocationRefDataCache();

        public IEnumerable<LocationRefData> GetCountries()
        {
            using (FileStream stream = File.OpenRead(CompanyRepository.DataFile("Countries.xml")))
            {
                return (List<LocationRefData>)serializer.Deserialize(stream);
            }
        }

        public LocationRefData GetByCountryCode(string code)
        {
            return this.GetCountries().FirstOrDefault(country => country.Code == code);
        }
    }
}
