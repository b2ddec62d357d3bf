using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    /// <summary>
    /// The argument is a type name held in a string, which the compiler does not check. It must be
    /// kept in step by hand with the name of the properties type this layout belongs to.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.ExtendedCurrentSelectionProperties")]
    public class ExtendedCurrentSelectionLayout : Garvovex.Engine.GenericObjectLayout, IExtendedCurrentSelectionLayout
    {
        ///<summary>
        /// Constructs a new ExtendedCurrentSelectionLayout with default values specified for properties (where applicable) 
        ///</summary>
        public ExtendedCurrentSelectionLayout() : base()
        {
            // Starts as an empty sequence so Fields can be enumerated without a null check.
            // Assigning null through the setter undoes that.
            Set<IEnumerable<SingleFieldContainer>>("fields", Enumerable.Empty<SingleFieldContainer>());
        }

        ///<summary>
        ///Extended Current Selection object property
        ///</summary>
        [JsonProperty("fields")]
        public IEnumerable<SingleFieldContainer> Fields
        {
            // Throughout this file, each key given to Get and Set equals the JsonProperty name of
            // its member. Keep both identical when renaming either one.
            get { return Get<IEnumerable<SingleFieldContainer>>("fields"); }
            set { Set("fields", value);}
        }
    }

    /// <summary>
    /// Wraps one field's hypercube. The attribute names SingleFieldContainerDef, which differs from
    /// this class's own name.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.SingleFieldContainerDef")]
    public class SingleFieldContainer : Garvovex.Engine.AbstractStructure, ISingleFieldContainer
    {
        ///<summary>
        ///Single Field Object property
        ///</summary>
        [JsonProperty("qHyperCube")]
        public Garvovex.Engine.HyperCube HyperCube
        {
            get { return Get<Garvovex.Engine.HyperCube>("qHyperCube"); }
            set { Set("qHyperCube", value);}
        }
    }

    /// <summary>
    /// Derives from the client GenericObjectListLayout, unlike the other layouts here, which derive
    /// from the engine's GenericObjectLayout.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.FieldListProperties")]
    public class FieldListLayout : SelneTro.Client.GenericObjectListLayout, IFieldListLayout
    {
        ///<summary>
        ///Field List property
        ///</summary>
        [JsonProperty("qFieldList")]
        public Garvovex.Engine.FieldList FieldList
        {
            get { return Get<Garvovex.Engine.FieldList>("qFieldList"); }
            set { Set("qFieldList", value);}
        }
    }

    /// <summary>
    /// Measure view shape. Unlike the layouts above, it derives from JsonObject rather than a
    /// layout base.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.MeasureObjectViewDef")]
    public class MeasureObjectView : Garvovex.Engine.JsonObject, IMeasureObjectView
    {
        ///<summary>
        /// Constructs a new MeasureObjectView with default values specified for properties (where applicable) 
        ///</summary>
        public MeasureObjectView() : base()
        {
            // Tags default to an empty sequence rather than null, so callers can enumerate them
            // straight away. Title gets no default.
            Set<IEnumerable<string>>("tags", Enumerable.Empty<string>());
        }

        ///<summary>
        ///Title of measure view
        ///</summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value);}
        }

        ///<summary>
        ///Tags of measure view
        ///</summary>
        [JsonProperty("tags")]
        public IEnumerable<string> Tags
        {
            get { return Get<IEnumerable<string>>("tags"); }
            set { Set("tags", value);}
        }
    }

    /// <summary>
    /// Sheet view shape: grid size, rank, title and description, plus the cells placed on the
    /// sheet.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.SheetObjectViewDef")]
    public class SheetObjectView : Garvovex.Engine.JsonObject, ISheetObjectView
    {
        ///<summary>
        /// Constructs a new SheetObjectView with default values specified for properties (where applicable) 
        ///</summary>
        public SheetObjectView() : base()
        {
            // Only cells get a default. Rank, columns, rows, title and description stay unset
            // until the engine reply or a caller supplies them.
            Set<IEnumerable<SheetCell>>("cells", Enumerable.Empty<SheetCell>());
        }

        ///<summary>
        ///Cells of sheet view
        ///</summary>
        [JsonProperty("cells")]
        public IEnumerable<SheetCell> Cells
        {
            get { return Get<IEnumerable<SheetCell>>("cells"); }
            set { Set("cells", value);}
        }

        ///<summary>
        ///Rank of sheet view
        ///</summary>
        [JsonProperty("rank")]
        public float Rank
        {
            get { return Get<float>("rank"); }
            set { Set("rank", value);}
        }

        ///<summary>
        ///Columns of sheet view
        ///</summary>
        [JsonProperty("columns")]
        public int Columns
        {
            get { return Get<int>("columns"); }
            set { Set("columns", value);}
        }

        ///<summary>
        ///Rows of sheet view
        ///</summary>
        [JsonProperty("rows")]
        public int Rows
        {
            get { return Get<int>("rows"); }
            set { Set("rows", value);}
        }

        ///<summary>
        ///Title of sheet view
        ///</summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value);}
        }

        ///<summary>
        ///Description of sheet view
        ///</summary>
        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value);}
        }
    }

    /// <summary>
    /// Master object view: title, description, and the visualization type as a string. None of
    /// these members gets a default.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.MasterObjectObjectViewDef")]
    public class MasterObjectObjectView : Garvovex.Engine.JsonObject, IMasterObjectObjectView
    {
        ///<summary>
        ///Title of masterobject view
        ///</summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value);}
        }

        ///<summary>
        ///Description of masterobject view
        ///</summary>
        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value);}
        }

        ///<summary>
        ///Type of masterobject view
        ///</summary>
        [JsonProperty("visualization")]
        public string Visualization
        {
            get { return Get<string>("visualization"); }
            set { Set("visualization", value);}
        }
    }

    [LayoutForAttribute("SelneTro.Client.CurrentSelectionProperties")]
    public class CurrentSelectionLayout : Garvovex.Engine.GenericObjectLayout, ICurrentSelectionLayout
    {
        ///<summary>
        ///CurrentSelections object property
        ///</summary>
        [JsonProperty("qSelectionObject")]
        public Garvovex.Engine.SelectionObject SelectionObject
        {
            get { return Get<Garvovex.Engine.SelectionObject>("qSelectionObject"); }
            set { Set("qSelectionObject", value);}
        }
    }

    /// <summary>
    /// Pairs a field or alias name with the hypercube used to observe it.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.FieldSelectionObserverDef")]
    public class FieldSelectionObserver : Garvovex.Engine.AbstractStructure, IFieldSelectionObserver
    {
        ///<summary>
        ///The name of the active field or alias to be observed
        ///</summary>
        [JsonProperty("fieldName")]
        public string FieldName
        {
            get { return Get<string>("fieldName"); }
            set { Set("fieldName", value);}
        }

        ///<summary>
        ///HyperCube definition of a field observer object
        ///</summary>
        [JsonProperty("qHyperCube")]
        public Garvovex.Engine.HyperCube HyperCube
        {
            get { return Get<Garvovex.Engine.HyperCube>("qHyperCube"); }
            set { Set("qHyperCube", value);}
        }
    }

    [LayoutForAttribute("SelneTro.Client.StaticContentUrlContainerDef")]
    public class StaticContentUrlContainer : Garvovex.Engine.AbstractStructure, IStaticContentUrlContainer
    {
        ///<summary>
        ///Static content url data structure
        ///</summary>
        [JsonProperty("qStaticContentUrl")]
        public Garvovex.Engine.StaticContentUrl StaticContentUrl
        {
            get { return Get<Garvovex.Engine.StaticContentUrl>("qStaticContentUrl"); }
            set { Set("qStaticContentUrl", value);}
        }
    }

    /// <summary>
    /// App appearance: sheet title colors and logo, text direction and theme. The constructor gives
    /// every member a starting value.
    /// </summary>
    [LayoutForAttribute("SelneTro.Client.AppPropertiesObjectProperties")]
    public class AppPropertiesObjectLayout : Garvovex.Engine.GenericObjectLayout, IAppPropertiesObjectLayout
    {
        ///<summary>
        /// Constructs a new AppPropertiesObjectLayout with default values specified for properties (where applicable) 
        ///</summary>
        public AppPropertiesObjectLayout() : base()
        {
            // The color and position strings start as non-null empty strings, so the string
            // getters return a value until they are overwritten.
            Set<string>("sheetTitleBgColor", "");
            Set<string>("sheetTitleGradientColor", "");
            Set<string>("sheetTitleColor", "");
            // A fresh container per layout, so two layouts never share one logo object through
            // their defaults.
            Set<StaticContentUrlContainer>("sheetLogoThumbnail", new StaticContentUrlContainer());
            Set<string>("sheetLogoPosition", "");
            Set<bool>("rtl", false);
            // Matches the default stated on Theme below.
            Set<string>("theme", "sense");
        }

        ///<summary>
        ///Background color of the sheet title.
        ///</summary>
        [JsonProperty("sheetTitleBgColor")]
        public string SheetTitleBgColor
        {
            get { return Get<string>("sheetTitleBgColor"); }
            set { Set("sheetTitleBgColor", value);}
        }

        ///<summary>
        ///The gradient color of the sheet title.
        ///</summary>
        [JsonProperty("sheetTitleGradientColor")]
        public string SheetTitleGradientColor
        {
            get { return Get<string>("sheetTitleGradientColor"); }
            set { Set("sheetTitleGradientColor", value);}
        }

        ///<summary>
        ///The color of the sheet title.
        ///</summary>
        [JsonProperty("sheetTitleColor")]
        public string SheetTitleColor
        {
            get { return Get<string>("sheetTitleColor"); }
            set { Set("sheetTitleColor", value);}
        }

        ///<summary>
        ///Object containing information about where the url to the thumbnail image of the sheet title.
        ///</summary>
        [JsonProperty("sheetLogoThumbnail")]
        public StaticContentUrlContainer SheetLogoThumbnail
        {
            get { return Get<StaticContentUrlContainer>("sheetLogoThumbnail"); }
            set { Set("sheetLogoThumbnail", value);}
        }

        ///<summary>
        ///Position and aligning of the logo.
        ///</summary>
        [JsonProperty("sheetLogoPosition")]
        public string SheetLogoPosition
        {
            get { return Get<string>("sheetLogoPosition"); }
            set { Set("sheetLogoPosition", value);}
        }

        ///<summary>
        ///Right to left mode.
        ///</summary>
        [JsonProperty("rtl")]
        public bool Rtl
        {
            get { return Get<bool>("rtl"); }
            set { Set("rtl", value);}
        }

        ///<summary>
        ///Theme of the app.
        ///
        ///**Default:** `sense`
        ///</summary>
        [JsonProperty("theme")]
        public string Theme
        {
            get { return Get<string>("theme"); }
            set { Set("theme", value);}
        }
    }

    [LayoutForAttribute("SelneTro.Client.UndoInfoProperties")]
    public class UndoInfoLayout : Garvovex.Engine.GenericObjectLayout, IUndoInfoLayout
    {
        ///<summary>
        ///Undo info object property
        ///</summary>
        [JsonProperty("qUndoInfo")]
        public Garvovex.Engine.UndoInfo UndoInfo
        {
            get { return Get<Garvovex.Engine.UndoInfo>("qUndoInfo"); }
            set { Set("qUndoInfo", value);}
        }
    }
}
