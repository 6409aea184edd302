/*
 * Keeps the content and font of a TextMeshPro or legacy Text component in step with localization
 * settings. On enable it finds a database by GameObject name if none is assigned, applies the
 * current font pack from S_Locate, and fills the text from database row m_stringID in a column
 * chosen by the update mode. It then subscribes to the change event that matches that mode; only
 * TextMeshPro components subscribe to font-pack changes. OnDisable removes these subscriptions. A
 * font switch loads a TMP font asset from Resources, named from the font tag read in Awake plus
 * the pack's suffix.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace SolraRix
{
   /// <summary>
   /// Component in charge of switching data on Unity UI text components.
   /// </summary>
   public class FontSwitcher : PRIDERELBehaviour
   {
      #region Enums
      /// <summary>
      /// Picks which event refreshes the text; LANGUAGE and COUNTRY also supply the column from the
      /// current language or country code.
      /// </summary>
      public enum DataUpdateMode
      {
         NOUPDATE,
         LANGUAGE,
         COUNTRY,
         DATABASE,
      }
      #endregion
      #region Attributes
      /// <summary>
      /// Tag used for debug traces.
      /// </summary>
      private static string k_tag = "PRIDEREL-FontSwitcher";

      /// <summary>
      /// With no database this string is shown as is; Awake falls back to the GameObject name when
      /// it is empty.
      /// </summary>
      [Tooltip("ID de ligne dans la base de donnée, ou valeur affiché si aucune Base de donnée")]
      public string m_stringID;
      /// <summary>
      /// Column key; language and country events overwrite it with the new code, and when it is
      /// empty UpdateText derives it from the update mode.
      /// </summary>
      public string m_columnID;
      /// <summary>
      /// Format arguments for the fetched string, e.g. "{0} pts" with ["5"] gives "5 pts".
      /// </summary>
      public string[] m_params;
      public PRIDERELDataBase m_dataBase;
      /// <summary>
      /// Used only in OnEnable, and only while m_dataBase is unassigned.
      /// </summary>
      public string m_dbName;

      public DataUpdateMode m_updateMode;

      /// <summary>
      /// Text ui components.
      /// </summary>
      private TMP_Text m_textMeshPro;
      /// <summary>
      /// Looked up only when no TMP_Text exists, so TextMeshPro takes precedence.
      /// </summary>
      private Text m_unityText;

      /// <summary>
      /// Font tag, used as file prefix in the resources folder.
      /// </summary>
      private string m_fontTag;
      #endregion

      #region Accessors
      /// <summary>
      /// Get or set content of the text on this component.
      /// Returns null if no text was found.
      /// </summary>
      public string Text
      {
         get
         {
            // Reads TextMeshPro first, then legacy Text.
            if (m_textMeshPro) return m_textMeshPro.text;
            else if (m_unityText) return m_unityText.text;
            return null;
         }
         set
         {
            // Setting the text does nothing when neither component is present.
            if (m_textMeshPro) m_textMeshPro.text = value;
            else if (m_unityText) m_unityText.text = value;
         }
      }
      #endregion

      #region Workflow
      /// <summary>
      /// Awake this instance.
      /// </summary>
      void Awake()
      {
         m_textMeshPro = GetComponent<TMP_Text>();
         if (m_textMeshPro)
         {
            // The current font asset's name becomes the base resource name that SwitchAlphabet
            // extends with a suffix.
            m_fontTag = m_textMeshPro.font.fontInfo.Name;

            if (Debug.isDebugBuild) Trace.TLog(gameObject, k_tag, "Font tag found : {0}", m_fontTag);
         }
         else m_unityText = GetComponent<Text>();

         if (string.IsNullOrEmpty(m_stringID)) m_stringID = gameObject.name;
      }

      /// <summary>
      /// Event called when this game object is enabled.
      /// </summary>
      void OnEnable()
      {
         // The database is looked up by name once; after that the assigned reference is reused.
         if (m_dataBase == null && !string.IsNullOrEmpty(m_dbName))
         {
            GameObject lDbGameObject = GameObject.Find(m_dbName);
            if (lDbGameObject != null) m_dataBase = lDbGameObject.GetComponent<PRIDERELDataBase>();
         }

         // The font is applied before the text so the first fill already uses the pack's font.
         UpdateFontPack(S_Locate.Instance.CurrentFontPack);

         if (m_dataBase != null)
         {
            switch (m_updateMode)
            {
               case DataUpdateMode.LANGUAGE:
                  // The current language code is the initial column; later changes arrive through
                  // HandleOnLanguageChanged.
                  UpdateText(null, S_Locate.Instance.CurrentLanguage.Alpha2);
                  S_Locate.Instance.OnLanguageChangedDelegate += HandleOnLanguageChanged;
                  break;
               case DataUpdateMode.COUNTRY:
                  UpdateText(null, S_Locate.Instance.CurrentCountry.Alpha2);
                  S_Locate.Instance.OnCountryChangedDelegate += HandleOnCountryChanged;
                  break;
               case DataUpdateMode.DATABASE:
                  UpdateText();
                  m_dataBase.OnDataBaseChangedDelegate += HandleOnDataBaseChanged;
                  break;
               // NOUPDATE fills once without subscribing; without a column UpdateText only warns.
               default:
                  UpdateText();
                  break;
            }
         }

         if (m_textMeshPro) S_Locate.Instance.OnFontPackChangedDelegate += HandleOnFontPackChanged;
      }

      /// <summary>
      /// Assigning an empty string and then the saved value on each GUI event makes the component
      /// register a change even though the final text is the same.
      /// </summary>
      void OnGUI()
      {
         string lCurVal = Text;
         Text = string.Empty;
         Text = lCurVal;
      }

      void OnDisable()
      {
         if (S_Locate.Instance)
         {
            // Removing handlers that were never added is harmless, because removing an absent
            // delegate has no effect.
            S_Locate.Instance.OnFontPackChangedDelegate -= HandleOnFontPackChanged;
            S_Locate.Instance.OnLanguageChangedDelegate -= HandleOnLanguageChanged;
            S_Locate.Instance.OnCountryChangedDelegate -= HandleOnCountryChanged;
         }
         if (m_dataBase) m_dataBase.OnDataBaseChangedDelegate -= HandleOnDataBaseChanged;


      }

      #region Event Handlers
      private void HandleOnFontPackChanged(FontPack p_fontPack)
      {
         UpdateFontPack(p_fontPack);
      }

      private void HandleOnCountryChanged(ISO3166Country p_country)
      {
         UpdateText(null, p_country.Alpha2);
      }

      private void HandleOnLanguageChanged(ISO639Language p_language)
      {
         UpdateText(null, p_language.Alpha2);
      }

      private void HandleOnDataBaseChanged()
      {
         UpdateText();
      }
      #endregion

      #region Public methods
      /// <summary>
      /// Updates the font pack.
      /// </summary>
      /// <param name="p_fontPack">P_font pack.</param>
      public void UpdateFontPack(FontPack p_fontPack)
      {
         if (Debug.isDebugBuild)
         {
            if (p_fontPack == null) Trace.TLogWarning(gameObject, k_tag, "Unable to set FontPack !");
            else Trace.TLog(gameObject, k_tag, "FontPack set to {0}.", p_fontPack.Name);
         }
         // A null pack gives a null suffix, so the base font named by the tag alone is loaded.
         SwitchAlphabet(p_fontPack ? p_fontPack.Suffix : null);
      }

      public void UpdateText(string p_stringID = null, string p_colID = null, params string[] p_params)
      {
         // Non-empty arguments replace the stored fields, so later refreshes with no arguments
         // reuse them.
         if (!string.IsNullOrEmpty(p_stringID)) m_stringID = p_stringID;
         if (!string.IsNullOrEmpty(p_colID)) m_columnID = p_colID;
         if (p_params != null && p_params.Length > 0) m_params = p_params;

         string lTranslationResult = null;

         // Without a database the row key itself is the displayed text.
         if (m_dataBase == null) lTranslationResult = m_stringID;
         else
         {
            if (string.IsNullOrEmpty(m_stringID))
            {
               if (Debug.isDebugBuild) Trace.TLogWarning(gameObject, k_tag, "TextField without stringID set !!!");
               return;
            }

            // For LANGUAGE and COUNTRY the column is stored here and kept for later calls; the
            // other modes require an explicit column.
            if (string.IsNullOrEmpty(m_columnID))
            {
               switch (m_updateMode)
               {
                  case DataUpdateMode.LANGUAGE:
                     m_columnID = S_Locate.Instance.CurrentLanguage.Alpha2;
                     break;
                  case DataUpdateMode.COUNTRY:
                     m_columnID = S_Locate.Instance.CurrentCountry.Alpha2;
                     break;
                  case DataUpdateMode.DATABASE:
                     if (Debug.isDebugBuild) Trace.TLogWarning(gameObject, k_tag, "TextField in DataBase Update Mode, without columnID set !!!");
                     return;
                  default:
                     if (Debug.isDebugBuild) Trace.TLogWarning(gameObject, k_tag, "TextField in No Update Mode, without columnID set !!!");
                     return;
               }
            }

            lTranslationResult = m_dataBase.GetString(m_stringID, m_columnID);
         }

         // A null lookup leaves the current text untouched.
         if (lTranslationResult != null)
         {
            if (m_params != null && m_params.Length > 0) lTranslationResult = string.Format(lTranslationResult, m_params);
            Text = lTranslationResult;
         }
      }
      #endregion

      /// <summary>
      /// Loads the font from resource.
      /// </summary>
      /// <param name="p_suffixAlphabet"></param>
      void SwitchAlphabet(string p_suffixAlphabet)
      {
         // Example: tag "Arial" with suffix "CJK" loads "Arial_CJK"; an empty suffix loads
         // "Arial".
         string lFileName = string.IsNullOrEmpty(p_suffixAlphabet) ? m_fontTag : string.Format("{0}_{1}", m_fontTag, p_suffixAlphabet);

         if (Debug.isDebugBuild) Trace.TLog(gameObject, k_tag, "Load font resource : '{0}'.", lFileName);

         // Font Asset
         TMP_FontAsset lFontAsset = Resources.Load<TMP_FontAsset>(lFileName);
         // When the asset is missing the current font stays in place.
         if (!lFontAsset)
         {
            if (Debug.isDebugBuild) Trace.TLogWarning(gameObject, k_tag, "Impossible de charger la font. Font Asset introuvable : '{0}'.", lFileName);
            return;
         }

         SetFontAsset(lFontAsset);
      }

      void SetFontAsset(TMP_FontAsset p_fontAsset)
      {
         // The asset's material is copied, and the current material's preset properties are then
         // applied to the copy, so the text keeps its styling with the new font.
         Material lFontMaterial = new Material(p_fontAsset.material);

         // Save material properties
         TMP_MaterialManager.CopyMaterialPresetProperties(m_textMeshPro.fontMaterial, lFontMaterial);

         // Replace font data
         m_textMeshPro.font = p_fontAsset;
         m_textMeshPro.fontSharedMaterial = lFontMaterial;
#pragma warning disable // Necessary to prevent on frezing on Font load on TextMesh Devices. Warning because of legacy Unity3D code.
         // Unloads assets that nothing references any more, such as the previous font asset.
         Resources.UnloadUnusedAssets();
#pragma warning restore
      }
      #endregion
   }
}
