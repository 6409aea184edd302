/*
 * A serializable asset holding a name, a suffix and tags; IsTagSupported returns true when the
 * given tag equals one of the tags.
 */
using UnityEngine;

using System;

namespace SolraRix
{
   [Serializable]
   public class FontPack : PRIDERELScriptableObject
   {
		public string	Name;
		public string	Suffix;
		public string[]	Tags;

		public bool	IsTagSupported(string p_tag)
		{
			if (Name != null)
				for (int i = 0; i < Tags.Length; ++i)
					if (string.Equals(p_tag, Tags[i]))
						return true;

			return false;
		}
   }
}
