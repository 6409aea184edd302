// Stand-in for TMPro (the TextMesh Pro text package): text components and font assets, as data.
using System;
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : UnityEngine.UI.Graphic
	{
		[SerializeField] string m_Text = "";
		[SerializeField] TMP_FontAsset m_FontAsset;
		[SerializeField] Material m_SharedMaterial;

		public virtual string text { get { return m_Text; } set { m_Text = value; } }
		public TMP_FontAsset font { get { return m_FontAsset; } set { m_FontAsset = value; } }

		/// Like the engine, reading fontMaterial gives the text its own material.
		public Material fontMaterial
		{
			get { if (m_SharedMaterial == null) m_SharedMaterial = new Material(); return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		public Material fontSharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }
	}

	public class TextMeshProUGUI : TMP_Text { }

	[Serializable]
	public class FaceInfo
	{
		public string Name;
	}

	public class TMP_FontAsset : ScriptableObject
	{
		public FaceInfo fontInfo = new FaceInfo();
		public Material material = new Material();
	}

	public static class TMP_MaterialManager
	{
		/// Nothing to copy: the stand-in's materials hold no properties.
		public static void CopyMaterialPresetProperties(Material p_source, Material p_destination) { }
	}
}
