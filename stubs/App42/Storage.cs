// Stand-in for the App42 storage service (com.shephertz.app42.paas.sdk.csharp.storage): JSON
// documents kept per database and collection, found by one key/value pair.
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class Storage
	{
		public class JSONDocument
		{
			public string jsonDoc;

			public string GetJsonDoc()
			{
				return jsonDoc;
			}
		}

		public IList<JSONDocument> jsonDocList = new List<JSONDocument>();

		public IList<JSONDocument> GetJsonDocList()
		{
			return jsonDocList;
		}
	}

	public class StorageService
	{
		/// <summary>
		/// Keeps the document in memory and answers at once, whereas App42 saves it on its cloud
		/// storage service.
		/// </summary>
		public void SaveOrUpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
		{
			Dictionary<string, string> collection;
			if (!App42Store.Documents.TryGetValue(dbName + "/" + collectionName, out collection))
				App42Store.Documents[dbName + "/" + collectionName] = collection = new Dictionary<string, string>();
			collection[key + "=" + value] = json;

			Storage storage = new Storage();
			storage.jsonDocList.Add(new Storage.JSONDocument { jsonDoc = json });
			callBack.OnSuccess(storage);
		}
	}
}
