// Stand-in for the Heijden.DNS resolver library, which no package registry serves: the few members
// the licence check calls, handing the query on to the DnsClient package.
using System.Collections.Generic;
using System.Linq;
using DnsClient;

namespace Heijden.DNS
{
	public enum QType { TXT = 16 }

	public enum QClass { IN = 1 }

	public class RecordTXT
	{
		public string TXT;
	}

	public class Response
	{
		public string Error = "";
		public List<RecordTXT> RecordsTXT = new List<RecordTXT>();
	}

	public class Resolver
	{
		public Response Query(string name, QType qtype, QClass qclass)
		{
			Response response = new Response();
			try
			{
				IDnsQueryResponse answer = new LookupClient().Query(name, (QueryType)qtype, (QueryClass)qclass);
				response.Error = answer.HasError ? answer.ErrorMessage : "";
				foreach (var record in answer.Answers.TxtRecords())
					response.RecordsTXT.Add(new RecordTXT { TXT = string.Join("", record.Text) });
			}
			catch (DnsResponseException e)
			{
				response.Error = e.Message;
			}
			return response;
		}
	}
}
