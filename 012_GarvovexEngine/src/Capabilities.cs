using System;
using System.Collections.Generic;

namespace Garvovex.Engine
{
  /// <summary>
  /// An abstract action, can be used in ClearSheetExcept, FramePrivate, FramePublic, FramePublicPrivate and TitleBar controls and more as contained shortcut items. Possible actions are the contained ShortcutType subtypes.
  /// 
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.ActionItem")]
  public class ActionItemDef : IActionItemDef
  {
    /// <summary>
    /// Action type.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qType")]
    public ShortcutType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    private ShortcutType _type;

    /// <summary>
    /// List of properly typed enigmaMethods parameters.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qParameters")]
    public IEnumerable<StringExpr> Parameters
    {
      get { return _parameters; }
      set { _parameters = value; }
    }

    /// <summary>
    /// Null by default; the order of the entries is preserved when serialized.
    /// </summary>
    private IEnumerable<StringExpr> _parameters;

    /// <summary>
    /// Statename argument to createObejct.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qStateName")]
    public StringExpr StateName
    {
      get { return _stateName; }
      set { _stateName = value; }
    }

    private StringExpr _stateName;
  }

  /// <summary>
  /// A color definition, may be static or calculated.
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  public class ColorDef : IColorDef
  {
    /// <summary>
    /// Color. Used if calculated flag is set to false.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCol")]
    public Color Col
    {
      get { return _col; }
      set { _col = value; }
    }

    /// <summary>
    /// Serialized even when IsCalculated is true, in which case it is ignored in favor of
    /// ColorExpr.
    /// </summary>
    private Color _col;

    /// <summary>
    /// Calculated flag. If true, calculated color is used, otherwise static color.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qIsCalculated")]
    public bool IsCalculated
    {
      get { return _isCalculated; }
      set { _isCalculated = value; }
    }

    /// <summary>
    /// Defaults to false, so a new ColorDef uses the static Col.
    /// </summary>
    private bool _isCalculated;

    /// <summary>
    /// Will return a color on the form #0xARGB when evaluated. The result is off course static then unless the garvovex expression itself is data driven.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qColorExpr")]
    public ValueExpr ColorExpr
    {
      get { return _colorExpr; }
      set { _colorExpr = value; }
    }

    private ValueExpr _colorExpr;
  }

  /// <summary>
  /// Note that img is base64 encoded blob in utf8 and has no defined dimension constraint.
  /// @version v11.2.1
  /// </summary>
  [ValueClass]
  public class PrinterImage : IPrinterImage
  {
    /// <summary>
    /// Not defined.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImg")]
    public Blob Img
    {
      get { return _img; }
      set { _img = value; }
    }

    /// <summary>
    /// A blob with no size limit enforced here.
    /// </summary>
    private Blob _img;

    /// <summary>
    /// Image name.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qName")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _name;
  }

  /// <summary>
  /// Image stretching mode style for cells.
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  public class CellImageStyle : ICellImageStyle
  {
    /// <summary>
    /// Defines the stretch mode of the image.Defaulted to IMAGE_FILLASPECT.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qStretchMode")]
    public ImageStretchMode StretchMode
    {
      get { return _stretchMode; }
      set { _stretchMode = value; }
    }

    /// <summary>
    /// Matches the documented IMAGE_FILLASPECT default.
    /// </summary>
    private ImageStretchMode _stretchMode = ImageStretchMode.IMAGE_FILLASPECT;

    /// <summary>
    /// This checkbox is hidden in the design studio, the checkbox indicating this setting is by default checked.Defaulted to 0.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImgFallBack")]
    public byte ImgFallBack
    {
      get { return _imgFallBack; }
      set { _imgFallBack = value; }
    }

    /// <summary>
    /// Byte defaulting to 0, as documented.
    /// </summary>
    private byte _imgFallBack;
  }

  /// <summary>
  /// This is hidden in the design studio, property window.
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  public class BackgroundDef : IBackgroundDef
  {
    /// <summary>
    /// Color of background . Only used if UseColor is set to true..
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qColor")]
    public ColorAreaDef Color
    {
      get { return _color; }
      set { _color = value; }
    }

    private ColorAreaDef _color;

    /// <summary>
    /// Image as base64 encoded utf8 blob.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImageBlob")]
    public Blob ImageBlob
    {
      get { return _imageBlob; }
      set { _imageBlob = value; }
    }

    private Blob _imageBlob;

    /// <summary>
    /// Used on image background type only;scaled or native size.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qImageLayout")]
    public ImageLayout ImageLayout
    {
      get { return _imageLayout; }
      set { _imageLayout = value; }
    }

    private ImageLayout _imageLayout;

    /// <summary>
    /// True if color should be used.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qUseColor")]
    public bool UseColor
    {
      get { return _useColor; }
      set { _useColor = value; }
    }

    /// <summary>
    /// Defaults to true, so a new background uses Color while UseImage starts false.
    /// </summary>
    private bool _useColor = true;

    /// <summary>
    /// True if image should be used.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qUseImage")]
    public bool UseImage
    {
      get { return _useImage; }
      set { _useImage = value; }
    }

    /// <summary>
    /// Independent of UseColor; both may be true at the same time, and nothing here makes them
    /// exclusive.
    /// </summary>
    private bool _useImage;
  }

  /// <summary>
  /// An unsupported name/value container.
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  public class ExtendedProperty : IExtendedProperty
  {
    /// <summary>
    /// Field name.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qName")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _name;

    /// <summary>
    /// Any kind of property objet.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qValue")]
    public string Value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// Despite the summary, held only as a string, so structured values must be serialized to text
    /// by the caller.
    /// </summary>
    private string _value;
  }

  /// <summary>
  /// A named string expression, such expressions are inteded to be user consumable and to facilitate maintenance. Only a few type of controls associate with extended values. Extended values where not available from Garvovex View DES, and no strong support do exist in Garvovex Sense DS in MP2. The individual extended values are not usable in libraries, but the actionItemDef class which reference extended values by names it self is.
  /// 
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.ExtendedValue")]
  public class ExtendedValueDef : IExtendedValueDef
  {
    /// <summary>
    /// Field name.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qName")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _name;

    /// <summary>
    /// Expression returning a message.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qValue")]
    public StringExpr Value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// A StringExpr, unlike ExtendedProperty.Value, which is a plain string.
    /// </summary>
    private StringExpr _value;
  }
}
