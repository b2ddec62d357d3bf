/*
 * Typed properties that hold an undo info definition under "qUndoInfoDef". Reads follow the
 * extended object when ExtendsId is not blank.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.UndoInfoLayout")]
    public class UndoInfoProperties : GenericObjectProperties, IUndoInfoProperties
	{
		/// <summary>
		/// Holds the value for UndoInfoDef
		/// </summary>
        [JsonProperty("qUndoInfoDef")]
        public Garvovex.Engine.UndoInfoDef UndoInfoDef
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<Garvovex.Engine.UndoInfoDef>("qUndoInfoDef") : ExtendsObject.Properties.As<UndoInfoProperties>().UndoInfoDef; }
            set { Set("qUndoInfoDef", value); }
        }

		/// <summary>
		/// No default is seeded, so UndoInfoDef is present only once it is set or loaded, unlike
		/// the classes here that seed their keys.
		/// </summary>
		public UndoInfoProperties()
		{
		}
    }
}
