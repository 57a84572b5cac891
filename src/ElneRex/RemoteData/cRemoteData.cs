using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// One remote data set: the manager fetches the JSON text of the file that the set names.
	/// </summary>
	public class cRemoteData : MonoBehaviour
	{
		public string m_Name;
		[HideInInspector]
		public bool m_bDataChanged;
		string m_JsonString;

		public string GetJsonString()
		{
			return m_JsonString;
		}

		public virtual string GetFileName()
		{
			return m_Name;
		}

		public virtual void ProcessData(string json)
		{
			m_JsonString = json;
		}
	}
}
