// Stand-in for the product maker's business-transaction library: a transaction is open on its
// thread until it is disposed, and Company.Persist records it with the company's code.
using System;

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class BusinessTransaction : IDisposable
    {
        [ThreadStatic]
        private static BusinessTransaction current;

        private readonly string identification;
        private readonly SessionInfo session;
        private string documentIdentifier;
        private string documentType;

        // Every caller passes false for the last argument; it changes nothing here.
        public BusinessTransaction(string identification, ApplicationInfo application, SessionInfo session, ProcessInfo process, bool flag)
        {
            this.identification = identification;
            this.session = session;
            current = this;
        }

        internal static BusinessTransaction Current => current;

        public void SetDocumentIdentifier(string documentIdentifier)
        {
            this.documentIdentifier = documentIdentifier;
        }

        public void SetDocumentType(string documentType)
        {
            this.documentType = documentType;
        }

        public override string ToString()
        {
            return string.Join("\t", this.identification, this.session.ResponsibleUser, this.documentType, this.documentIdentifier);
        }

        public void Dispose()
        {
            current = null;
        }
    }

    public class ApplicationInfo
    {
        public string ClientApplicationName { get; set; }
        public DateTime ClientApplicationDateTime { get; set; }
    }

    public class SessionInfo
    {
        public string ResponsibleUser { get; set; }
        public string LoggedCompanyCode { get; set; }
        public string CultureCode { get; set; }
    }

    public class ProcessInfo
    {
    }
}
