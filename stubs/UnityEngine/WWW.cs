// Stand-in for the Unity engine's WWWForm and WWW: the form's fields are really posted,
// form-encoded, and the reply is waited for.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient();

		public string text = string.Empty;
		// Null for a 2xx reply, else the status or the message of the failed connection.
		public string error;

		public WWW(string url, WWWForm form) {
			try {
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if(!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch(Exception e) {
				error = e.Message;
			}
		}
	}
}
