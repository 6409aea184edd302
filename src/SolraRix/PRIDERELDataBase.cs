/*
 * Base component that subscribes its virtual handlers to the language or country change delegate
 * of S_Locate.Instance on enable, chosen by m_updateMode, and unsubscribes on disable. Subclasses
 * override the handlers and GetString, which returns null here.
 */
using UnityEngine;

namespace SolraRix
{
	public class PRIDERELDataBase : MonoBehaviour
	{
		public enum DataUpdateMode
		{
			NOUPDATE,
			LANGUAGE,
			COUNTRY
		}
		public delegate void OnDataBaseChanged();
		public OnDataBaseChanged OnDataBaseChangedDelegate;
		public DataUpdateMode m_updateMode;
		protected S_Locate m_SLocate = null;
		
		protected void OnEnable()
		{
			m_SLocate = S_Locate.Instance;
			switch(m_updateMode)
			{
			case DataUpdateMode.LANGUAGE:
				m_SLocate.OnLanguageChangedDelegate += OnLanguageChanged;
				break;
			case DataUpdateMode.COUNTRY:
				m_SLocate.OnCountryChangedDelegate += OnCountryChanged;
				break;
			}
		}
		
		private void OnDisable()
		{
			if(m_SLocate)
			{
				// Removes both handlers whatever the mode; removing a handler that was never added
				// leaves the delegate unchanged.
				m_SLocate.OnLanguageChangedDelegate -= OnLanguageChanged;
				m_SLocate.OnCountryChangedDelegate -= OnCountryChanged;
			}
		}
		
		protected virtual void OnCountryChanged(ISO3166Country p_country)
		{
		}

		protected virtual void OnLanguageChanged(ISO639Language p_language)
		{
		}
		
		public virtual string GetString(string p_stringID, string p_columnID)
		{
			return null;
		}
	}
}
