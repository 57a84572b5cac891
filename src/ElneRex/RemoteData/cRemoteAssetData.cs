namespace ElneRex.RemoteData
{
	/// <summary>
	/// A data set with variants: its file is the set's name followed by the variant suffix.
	/// </summary>
	public class cRemoteAssetData : cRemoteData
	{
		string m_VariantSuffix = string.Empty;

		public override string GetFileName()
		{
			return m_Name + m_VariantSuffix;
		}

		public void SetVariantSuffix(string suffix)
		{
			if (suffix != m_VariantSuffix)
			{
				m_VariantSuffix = suffix;
				cMasterManager.GetInstance().m_RemoteDataManager.Fetch(this);
			}
		}
	}
}
