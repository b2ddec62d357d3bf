/*
 * Defines a single configurable input parameter that works out its value from URL query parameters
 * or stored settings, tidies that value up, checks it against validation rules and exposes it
 * through typed accessors. Callers queue extra rules with AddValidationRule before calling
 * Initialise. Initialise then builds the default rules for the parameter's Type and UiType and
 * merges the queued rules in, once only. ValidateAndUpdateCurrentValue runs a fixed chain:
 * configuration checks, then GetValueFromContext, then ProcessValue (default substitution,
 * decryption, file lookup for multi-line input), then Validate, and only then stores CurrentValue.
 * The helper classes ParameterUsage, TableColumn and TableSchema pair a parameter with a mandatory
 * flag, and describe table columns as XML or as an empty DataTable.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    [System.Diagnostics.DebuggerDisplay("ParameterSimple ({Key,nq}={CurrentValue}, Default={DefaultValue})")]
    public class ParameterSimple : ParameterBase
    {
        /// <summary>
        /// Used both as the field initialiser of _parameterMode and in the private constructor.
        /// Under this mode a DataRequest reads the URL and then DefaultValue, while a
        /// WebUserInterface reads only settings.
        /// </summary>
        private static readonly eInputParameterMode DefaultParameterMode =
            eInputParameterMode.OnlyTryUrlInWebServerOnlyTrySettingsInUI;

        /// <summary>
        /// A separate name for the settings lookup, used when not running in Sense. When it is null
        /// or empty, SettingsFileKey falls back on Key.
        /// </summary>
        private readonly string _settingsFileKey;

        #region XML Serialization (Parameters and ValidationRules)

        /// <summary>
        ///     Serialise a ParameterSimple object.
        /// </summary>
        /// <param name="ps">The instance being serialised</param>
        /// <param name="mandatory">is the parameter mandatory?</param>
        public static XElement ToXml(ParameterSimple ps, bool mandatory)
        {
            // This becomes true for only one combination: the parameter is left out of the
            // additional URL parameters and its mode is TryUrlFallBackOnSettings. Every other
            // combination writes false.
            bool overridableByAddingToRequestURL = false;

            if (ps.AdditionalUrlParameterMode == eIncludeInAdditionalUrlParametersMode.DontInclude &&
                ps.ParameterMode == eInputParameterMode.TryUrlFallBackOnSettings)
            {
                overridableByAddingToRequestURL = true;
            }

            XElement xPossibleValues = null;
            XElement xValueSource = null;

            // Possible values and their source are written only for the dropdown and checked-list
            // UI types. For every other type both stay null, and XElement skips null content, so
            // those elements are absent.
            if (ps.UiType == eParameterExUIType.DropDown || ps.UiType == eParameterExUIType.DropDownWhichAllowsText ||
                ps.UiType == eParameterExUIType.CheckedList)
            {
                var possibleValuesString = "";
                if (ps.PossibleValues != null)
                {
                    // Reading PossibleValues runs PopulatePossibleValues first, so any populate
                    // callback also fires during serialisation. Each entry becomes
                    // "Value|FriendlyName" and entries are joined by commas; for example,
                    // ("a","A") and ("b","B") give "a|A,b|B".
                    possibleValuesString = string.Join(",", ps.PossibleValues.Select(a => a.Value + "|" + a.FriendlyName));
                }
                xPossibleValues = new XElement("PossibleValues", possibleValuesString);
                xValueSource = new XElement("PossibleValueSource", ps.PossibleValueSource);
            }

            // Lists each active rule as its type name plus its description. Custom rules only
            // reach _validationRules inside Initialise, so before that they do not appear here.
            var xValidationRules = new XElement("ValidationRules", ps._validationRules?
                                                                        .Select(cvr => new XElement("ValidationRule",
                                                                                                    cvr.GetType().Name +
                                                                                                    ": " + cvr.Description)));

            // Enum values are written by name and bools as true or false. SettingsFileKey is
            // written through the property, so an unset file key shows as the Key.
            var xConfigValues1 = new XElement("Parameter",
                                              new XElement("ParameterType", "ParameterSimple"),

                                              new XElement("IsConnectionParam", ps.IsConnectionParam),
                                              new XElement("Key", ps.Key),
                                              new XElement("SettingsFileKey", ps.SettingsFileKey),
                                              new XElement("Label", ps.Label),
                                              new XElement("Minimum", ps.Minimum),
                                              new XElement("Maximum", ps.Maximum),
                                              new XElement("DefaultValue", ps.DefaultValue),
                                              new XElement("InitialUIValue", ps.InitialUIValue),

                                              xValueSource,
                                              xPossibleValues,
                                              new XElement("Encrypted", ps.Encrypted),
                                              new XElement("Mandatory", mandatory),
                                              new XElement("Notes", ps.Notes),
                                              new XElement("Type", ps.Type),
                                              xValidationRules,
                                              new XElement("UIType", ps.UiType),
                                              new XElement("ParameterMode", ps.ParameterMode),
                                              new XElement("AdditionalUrlParameterMode", ps.AdditionalUrlParameterMode),
                                              new XElement("OverridableByAddingToRequestURL",
                                                           overridableByAddingToRequestURL),
                                              new XElement("SenseMetaData"));

            // Copies the element's name and children into a new element and appends
            // useSharedValue, so that flag comes after the empty SenseMetaData element.
            return new XElement(xConfigValues1.Name, xConfigValues1.Elements(), new XElement("useSharedValue", ps.SenseMetaData_useSharedValue));
        }
        #endregion

        public string SettingsFileKey
        {
            get
            {
                // For example, new ParameterSimple("a", "") stores an empty file key, so this
                // getter returns "a".
                if (string.IsNullOrEmpty(_settingsFileKey))
                {
                    return Key;
                }
                else
                {
                    return _settingsFileKey;
                }
            }
        }

        /// <summary>
        /// Earlier names for this parameter. The settings and URL lookups try them, in array order,
        /// only after the current key has not matched.
        /// </summary>
        public string[] OldKeys { get; set; }

        //This allows keys for parameters to be given a new name and kept in sync with Excel etc
        public override IEnumerable<string> AllKeys
        {
            get
            {
                if (OldKeys == null)
                {
                    return base.AllKeys;
                }

                // Old keys come before the base keys in a new list built on each read. For
                // example, OldKeys {"x"} with base keys {"k"} yields {"x","k"}.
                var ret = new List<string>(OldKeys);
                ret.AddRange(base.AllKeys);
                return ret;
            }
        }


        /// <summary>
        /// The active rules, filled by Initialise and run in list order by Validate. It is empty
        /// before Initialise, so no rule runs until then.
        /// </summary>
        private readonly List<IValidationRule> _validationRules = new List<IValidationRule>();
        /// <summary>
        /// A staging list for rules that callers add before Initialise. It is emptied once those
        /// rules have been merged into _validationRules.
        /// </summary>
        private readonly List<IValidationRule> _customValidationRules = new List<IValidationRule>();

        public string DefaultValue { get; set; }
        public string InitialUIValue { get; set; }

        public string CurrentValue { get; set; }
        public int Minimum { get; set; }
        /// <summary>
        /// Minimum and Maximum are read when Initialise builds the numeric parse rules. Changing
        /// them after Initialise does not alter the rules already built.
        /// </summary>
        public int Maximum { get; set; } = Int32.MaxValue;

        public override bool Encrypted { get; set; }

        public enum ePossibleValueSource
        {
            Static,
            RunCommand,
            ListFromFile,
            /// <summary>
            /// Other1 shares the underlying value of ListFromFile, so the two compare equal.
            /// </summary>
            Other1 = ListFromFile
        }

        public ePossibleValueSource PossibleValueSource { get; set; }

        /// <summary>
        /// This callback is invoked on every read of PossibleValues, before the array is returned.
        /// A callback that calls SetPossibleValues therefore refreshes the list each time it is
        /// read.
        /// </summary>
        public Action PopulatePossibleValues;
        private PossibleParameterValue[] _possibleValues;

        public IEnumerable<PossibleParameterValue> PossibleValues
        {
            get
            {
                PopulatePossibleValues?.Invoke();
                // Null until SetPossibleValues has been called.
                return _possibleValues;
            }
        }

        public eInputParameterType Type { get; set; }

        public eParameterExUIType UiType { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// HasInputParameterMode compares against the same backing field.
        /// </summary>
        public eInputParameterMode ParameterMode
        {
            get { return _parameterMode; }
            set { _parameterMode = value; }
        }

        public eIncludeInAdditionalUrlParametersMode AdditionalUrlParameterMode
        {
            get { return _additionalUrlParameterMode; }
            set { _additionalUrlParameterMode = value; }
        }

        public int? InputHeight { get; set; }

        private eInputParameterMode _parameterMode = DefaultParameterMode;
        private eIncludeInAdditionalUrlParametersMode _additionalUrlParameterMode;

        /// <summary>
        /// Reached only through the public constructors. It sets String type, single-line input, an
        /// empty DefaultValue, the default mode and a Static value source.
        /// </summary>
        private ParameterSimple()
        {
            Type = eInputParameterType.String;
            UiType = eParameterExUIType.SingleLineInput;
            DefaultValue = "";
            ParameterMode = DefaultParameterMode;
            PossibleValueSource = ePossibleValueSource.Static;
        }

        /// <summary>
        /// Passes the key as both the parameter key and the settings file key.
        /// </summary>
        public ParameterSimple(string key) : this(key, key)
        {
        }

        public ParameterSimple(string key, string settingsFileKey) : this()
        {
            Key = key;
            _settingsFileKey = settingsFileKey;
        }

        /// <summary>
        /// Holds name/value pairs that AddSenseMetadata adds one at a time.
        /// </summary>
        private readonly NameValueCollection _senseMetaData = new NameValueCollection();

        /// <summary>
        /// Guards the once-only steps: Initialise can run once, and AddValidationRule works only
        /// before it.
        /// </summary>
        private bool _initialised;

        public bool Initialised => _initialised;

        /// <summary>
        /// Written out by ToXml as the useSharedValue element.
        /// </summary>
        public bool SenseMetaData_useSharedValue;

        /// <summary>
        /// Returns this so the call can be chained with the other Set methods.
        /// </summary>
        public ParameterSimple SetSenseMetaData_useSharedValue()
        {
            SenseMetaData_useSharedValue = true;
            return this;
        }

        public NameValueCollection SenseMetaData => _senseMetaData;

        public void AddSenseMetadata(string name, string value)
        {
            // NameValueCollection.Add would otherwise attach a second value under the same name,
            // so an exact repeat of a name throws instead.
            if (_senseMetaData.AllKeys.Contains(name))
            {
                throw new InvalidOperationException($"Sense metadata with name='{name}' already added!");
            }
            _senseMetaData.Add(name, value);
        }

        /// <summary>
        /// Default rules are added before custom ones, so a custom rule that is
        /// OverridableBy-compatible with a default replaces it. A second call throws rather than
        /// adding the rules twice.
        /// </summary>
        public override void Initialise(FileSystemAccess fileSystemAccess)
        {
            if (_initialised)
            {
                throw new InvalidOperationException($"ParameterSimple '{Key}' already initialised!");
            }
            AddDefaultValidationRules(fileSystemAccess);
            AddCustomValidationRules();
            _initialised = true;
        }

        private void AddDefaultValidationRules(FileSystemAccess fileSystemAccess)
        {
            // Rules depend on Type and UiType at the moment Initialise runs. A single-line String
            // gets the default length rule and the no-newlines rule, while a MultiLineTextBox
            // String gets only a 50000 length limit. A Type not listed here gets no default rules.
            switch (Type)
            {
                case eInputParameterType.String:
                    if (UiType == eParameterExUIType.MultiLineTextBox)
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule(50000));
                    }
                    else
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule());
                        AddOrOverrideValidationRule(new NoNewLinesValidationRule());
                    }
                    break;
                case eInputParameterType.Double:
                    // The numeric rules take the bounds as they stand now, for example 0 and
                    // Int32.MaxValue when neither has been set.
                    AddOrOverrideValidationRule(new ParsableAsDoubleValidationRule(Minimum, Maximum));
                    break;
                case eInputParameterType.Integer:
                    AddOrOverrideValidationRule(new ParsableAsIntValidationRule(Minimum, Maximum));
                    break;
                case eInputParameterType.Date:
                    // Dates get both a 100-character cap and a parse check, applied in that order.
                    AddOrOverrideValidationRule(new LengthValidationRule(100));
                    AddOrOverrideValidationRule(new ParsableAsDateValidationRule());
                    break;
                case eInputParameterType.JSON:
                    if (UiType == eParameterExUIType.MultiLineTextBox)
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule(50000));
                    }
                    else
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule());
                    }
                    // The rule is handed this parameter's multi-line resolver and the file access
                    // object.
                    AddOrOverrideValidationRule(new JsonValidationRule(GetRealMultiLineInputValue, fileSystemAccess));
                    break;
                case eInputParameterType.XML:
                    if (UiType == eParameterExUIType.MultiLineTextBox)
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule(50000));
                    }
                    else
                    {
                        AddOrOverrideValidationRule(new LengthValidationRule());
                    }
                    AddOrOverrideValidationRule(new XmlValidationRule(GetRealMultiLineInputValue, fileSystemAccess));
                    break;
                case eInputParameterType.Boolean:
                    AddOrOverrideValidationRule(new ParsableAsBooleanValidationRule());
                    break;
            }
        }

        private void AddCustomValidationRules()
        {
            // Each queued rule goes through the same override step, so a later custom rule of a
            // matching kind replaces an earlier one.
            foreach (var cvr in _customValidationRules)
            {
                AddOrOverrideValidationRule(cvr);
            }
            // Clearing the staging list means a rule can never be merged a second time.
            _customValidationRules.Clear();
        }

        /// <summary>
        /// Queues a custom rule, so this must be called before Initialise. The rule reads
        /// PossibleValues at validation time, which means the populate callback runs each time a
        /// value is checked, and a null list lets every value pass. Matching is exact and
        /// case-sensitive: with values "a" and "b", input "c" throws "Expecting one of: a, b".
        /// Empty input never reaches this rule, because Validate returns before running any rules.
        /// </summary>
        public ParameterSimple SetValidateAgainstPossibleVals()
        {
            AddValidationRule(new CustomValidationRule(
                                  str =>
                                  {
                                      var vals = PossibleValues?.Select(a => a.Value);
                                      if (vals != null)
                                      {
                                          if (!vals.Contains(str))
                                          {
                                              throw new APIConnectorInvalidParameterException(
                                                  "Invalid parameter value. Expecting one of: " + string.Join(", ", vals),
                                                  Key, this);
                                          }
                                      }
                                  },
                                  "Validated against possible values in dropdown."
                                  ));
            return this;
        }

        /// <summary>
        /// Replaces any earlier list, wrapping each string in a PossibleParameterValue. Calling it
        /// with no arguments gives an empty array, so SetValidateAgainstPossibleVals would then
        /// reject every non-empty value.
        /// </summary>
        public ParameterSimple SetPossibleValues(params string[] vals)
        {
            _possibleValues = vals.Select(a => new PossibleParameterValue(a)).ToArray();
            return this;
        }

        /// <summary>
        /// Stores the caller's array itself, so later changes to that array's elements show through
        /// PossibleValues.
        /// </summary>
        public ParameterSimple SetPossibleValues(params PossibleParameterValue[] vals)
        {
            _possibleValues = vals;
            return this;
        }

        /// <summary>
        /// The rule only becomes active when Initialise merges it in. Calling this after Initialise
        /// throws.
        /// </summary>
        public ParameterSimple AddValidationRule(IValidationRule validationRule)
        {
            if (_initialised)
            {
                throw new InvalidOperationException($"ParameterSimple '{Key}' already initialised!");
            }
            _customValidationRules.Add(validationRule);
            return this;
        }

        //Only want one validation rule of a given "type" at a time, so remove any existing rules that match this one
        private void AddOrOverrideValidationRule(IValidationRule validationRule)
        {
            // SingleOrDefault throws InvalidOperationException if more than one existing rule
            // matches. A replaced rule is removed and the new one is appended at the end, so it
            // runs last rather than in the old rule's place.
            var ruleToRemove = _validationRules.SingleOrDefault(r => r.OverridableBy(validationRule));
            if (ruleToRemove != null)
            {
                _validationRules.Remove(ruleToRemove);
            }
            _validationRules.Add(validationRule);
        }

        public string GetValueFromContext(eEnvironment environment, bool isRunningInSense,
            NameValueCollection urlParams)
        {
            // Inside Sense the settings lookup uses Key; elsewhere it uses SettingsFileKey.
            var settingsKey = isRunningInSense ? Key : SettingsFileKey;

            switch (ParameterMode)
            {
                case eInputParameterMode.TrySettingsOnly:
                    return GetFromSettings(settingsKey);
                case eInputParameterMode.TryUrlFallBackOnSettings:
                    // Only a missing key counts as absent. For example, "?k=" gives an empty
                    // string, which is returned as it is and settings are not consulted.
                    var fromUrl = GetFromUrl(urlParams);
                    if (fromUrl != null) return fromUrl;
                    return GetFromSettings(settingsKey);
                case eInputParameterMode.OnlyTryUrlInWebServerOnlyTrySettingsInUI:
                    // A DataRequest reads the URL and then falls back on DefaultValue without
                    // looking at settings. The web UI reads settings only.
                    switch (environment)
                    {
                        case eEnvironment.DataRequest:
                            var fromWebServerUrl = GetFromUrl(urlParams);
                            if (fromWebServerUrl != null) return fromWebServerUrl;
                            return DefaultValue;
                        case eEnvironment.WebUserInterface:
                            return GetFromSettings(settingsKey);
                        default:
                            throw new APIConnectorException($"Unsupported environment ({environment})", this);
                    }
                default:
                    throw new APIConnectorException($"Unsupported mode ({ParameterMode})", this);
            }
        }

        /// <summary>
        /// Tries the current key first and then each old key in order. When none is present among
        /// the stored keys, it returns DefaultValue.
        /// </summary>
        string GetFromSettings(string settingsKey)
        {
            var allSettingKeys = Settings.GetAllKeys();
            if (allSettingKeys.Contains(settingsKey))
            {
                return Settings.GetSetting(settingsKey, DefaultValue).ToString();
            }
            else if (OldKeys != null)
            {
                foreach (var oldKey in OldKeys)
                {
                    if (allSettingKeys.Contains(oldKey))
                    {
                        return Settings.GetSetting(oldKey, DefaultValue).ToString();
                    }
                }
            }
            return DefaultValue;
        }

        /// <summary>
        /// Returns null when no collection is supplied or when neither Key nor any old key has a
        /// non-null entry. Key always wins over old keys.
        /// </summary>
        string GetFromUrl(NameValueCollection urlParams)
        {
            if (urlParams != null)
            {
                if (urlParams[Key] != null)
                {
                    return urlParams[Key];
                }
                else if (OldKeys != null)
                {
                    foreach (var oldKey in OldKeys)
                    {
                        if (urlParams[oldKey]!=null)
                        {
                            return urlParams[oldKey];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only a case-insensitive "true" yields true; "1", "yes" and null all yield false.
        /// </summary>
        private bool string2bool(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
            return string.Compare(val, "true", StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// An empty CurrentValue falls back on DefaultValue. For example, CurrentValue null with
        /// DefaultValue "True" gives true, and both empty gives false.
        /// </summary>
        public bool CurrentValueAsBool()
        {
            if (string.IsNullOrEmpty(CurrentValue))
            {
                return !string.IsNullOrEmpty(DefaultValue) && string2bool(DefaultValue);
            }
            return string2bool(CurrentValue);
        }

        /// <summary>
        /// Uses DefaultValue when CurrentValue is empty and returns null when both are empty.
        /// Enum.Parse is case-sensitive here, accepts names or numeric strings, and throws
        /// ArgumentException for an unknown name.
        /// </summary>
        public T? CurrentValueAsEnum<T>() where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var valueAsString = CurrentValue;
            if (string.IsNullOrEmpty(valueAsString) && !string.IsNullOrEmpty(DefaultValue))
            {
                valueAsString = DefaultValue;
            }

            if (string.IsNullOrEmpty(valueAsString))
            {
                return null;
            }
            return (T) Enum.Parse(typeof (T), valueAsString);
        }

        /// <summary>
        /// Unlike the other accessors, this one does not fall back on DefaultValue, so an empty
        /// CurrentValue gives null.
        /// </summary>
        public DateTime? CurrentValueAsDate()
        {
            if (string.IsNullOrEmpty(CurrentValue))
            {
                return null;
            }
            return Parsing.ParseStandardDateString(CurrentValue);
        }

        public int CurrentValueAsInt(int defaultValue)
        {
            // Checks DefaultValue before parsing, so a non-numeric default throws even when
            // CurrentValue is set. The inner overload repeats the check.
            CheckInvariantsInt32();

            var val = CurrentValueAsInt();
            if (!val.HasValue)
            {
                // The argument is used only when both CurrentValue and DefaultValue are empty. A
                // non-numeric CurrentValue still throws FormatException from int.Parse.
                val = defaultValue;
            }

            return val.Value;
        }

        public int? CurrentValueAsInt()
        {
            CheckInvariantsInt32();

            if (string.IsNullOrEmpty(CurrentValue))
            {
                if (!string.IsNullOrEmpty(DefaultValue))
                {
                    return int.Parse(DefaultValue);
                }
                return null;
            }

            // int.Parse uses the current culture. For example, "42" gives 42 and "4.2" throws
            // FormatException.
            return int.Parse(CurrentValue);
        }

        /// <summary>
        /// A shared static format with "." as the decimal mark and no group separator, used as the
        /// second attempt in parseToDouble.
        /// </summary>
        private static readonly NumberFormatInfo _nfi = new NumberFormatInfo { NumberDecimalSeparator = "." ,
        NumberGroupSeparator = ""};

        private double parseToDouble(string s)
        {
            // correct parsing requires NumberDecimalSeparator = "."
            // NumberGroupSeparator = "" or parsing fails
            // NumberFormarInfo.CurrentInfo does not work correctly
            // under all circumstances hence give it a try
            // and parse explicit.
            try
            {
                // Reads the point-decimal form that the validation rule accepts, whatever the
                // current culture. On a FormatException it parses again with "." and no group
                // separator.
                return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return double.Parse(s, _nfi);
            }
        }

        /// <summary>
        /// Follows the same fallback as CurrentValueAsInt but with no check on DefaultValue. An
        /// unparseable string surfaces as FormatException from the second parse.
        /// </summary>
        public double? CurrentValueAsDouble()
        {
            if (string.IsNullOrEmpty(CurrentValue))
            {
                if (!string.IsNullOrEmpty(DefaultValue))
                {
                    return parseToDouble(DefaultValue);
                }
                return null;
            }

            return parseToDouble(CurrentValue);
        }

        /// <summary>
        /// Converts the value with ToString, and a null value stays null. Validate stops at the
        /// first failing rule, so the list holds at most one message; an empty list means the value
        /// passed. Exceptions of any other type propagate to the caller.
        /// </summary>
        public IEnumerable<string> GetValidationErrors(object value, bool mandatory, FileSystemAccess fileSystemAccess)
        {
            var errors = new List<string>();
            try
            {
                Validate(value?.ToString(), mandatory, fileSystemAccess);
            }
            catch (APIConnectorInvalidParameterException e)
            {
                errors.Add(e.Message);
            }
            catch (Exception)
            {
                throw;
            }
            return errors;
        }

        public void Validate(string value, bool mandatory, FileSystemAccess fileSystemAccess)
        {
            // Null and empty are handled together. For example, "" with mandatory false returns
            // straight away without any rules running.
            if (string.IsNullOrEmpty(value))
            {
                if (mandatory)
                {
                    throw new APIConnectorInvalidParameterException(
                        "You must enter a value for this parameter.",
                        $"You must enter a value for the {Key} parameter ({Label}).",
                        Key, this);
                }

                // we don't need to run the validations on something that isn't there, because the only validation
                // that significantly addresses IsNullOrEmpty is the mandatory test itself. So don't do anything
                // more or we risk failing validations which specifically allow string.empty.
                return;
            }

            try
            {
                // Rules run in list order and the first failure ends the loop.
                _validationRules.ForEach(r => r.Run(Key, value, Label));
            }
            catch (APIConnectorInvalidParameterException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Wrapping any other exception here means callers only ever see the parameter
                // exception type, carrying the original message.
                throw new APIConnectorInvalidParameterException(ex.Message, ex.Message, Key, this);
            }
        }

        /// <summary>
        /// The steps run in a fixed order: default substitution, then decryption, then multi-line
        /// file resolution. An encrypted "@" path is therefore decrypted before the file is read.
        /// CheckInvariants forbids an encrypted parameter from having a default, so a substituted
        /// DefaultValue is never passed to Decrypt on that path.
        /// </summary>
        private string ProcessValue(string parameterValue, IEncryptor paramEncryptor, FileSystemAccess fileSystemAccess)
        {
            if (string.IsNullOrEmpty(parameterValue))
            {
                if (!string.IsNullOrEmpty(DefaultValue))
                {
                    parameterValue = DefaultValue;
                }
                else
                {
                    if (Type == eInputParameterType.Boolean)
                    {
                        parameterValue = "false"; //And no, unchecked is not actually the same as "false"
                    }
                    else
                    {
                        // A Type other than Boolean with no default leaves the value null, which
                        // Validate treats as empty.
                        parameterValue = null;
                    }
                }
            }

            if (!string.IsNullOrEmpty(parameterValue) && Encrypted)
            {
                try
                {
                    parameterValue = paramEncryptor.Decrypt(parameterValue);
                }
                catch (Exception ex)
                {
                    // The message reports only the value's length and key, not the value itself.
                    throw new QwcException(
                        "Error decrypting value (length " + parameterValue.Length + ") for parameter " + Key,
                        ex);
                }
            }

            parameterValue = GetRealMultiLineInputValue(parameterValue, fileSystemAccess);
            return parameterValue;
        }

        /// <summary>
        /// Acts only for a MultiLineTextBox value that starts with "@". A value starting "@{" is
        /// parsed by PowerMultiLineParam; otherwise the text after the prefix constant is taken as
        /// the path. A value matching neither form, or one that fails to parse, is returned
        /// unchanged.
        /// </summary>
        private string GetRealMultiLineInputValue(string currentValue, FileSystemAccess fileSystemAccess)
        {
            string ret = currentValue;
            if (UiType == eParameterExUIType.MultiLineTextBox && currentValue != null && currentValue.StartsWith("@"))
            {
                string paramsFile = null;

                var cFilename = CONSTS.MULTILINE_INPUT_FILE_PREFIX;

                if (currentValue.StartsWith("@{"))
                {
                    var pmp = PowerMultiLineParam.FromInputParameterValue(currentValue);
                    if (pmp != null)
                    {
                        paramsFile = pmp.FilePath;
                    }
                }
                else if (currentValue.StartsWith(cFilename))
                {
                    paramsFile =
                        currentValue.Substring(cFilename.Length, currentValue.Length - cFilename.Length);
                }

                if (paramsFile != null)
                {
                    // The permission check comes before the existence check, so a disallowed path
                    // throws even when the file exists.
                    fileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(paramsFile);

                    if (File.Exists(paramsFile))
                    {
                        ret = File.ReadAllText(paramsFile);
                    }
                    else
                    {
                        throw new APIConnectorException(
                            $"Cannot find file requested via {currentValue}", this);
                    }
                }
            }
            return ret;
        }

        public override void ValidateAndUpdateCurrentValue(RequestPackage requestPackage, bool mandatory,
            IEncryptor encryptor, FileSystemAccess fileSystemAccess, bool updateCurrentValue)
        {
            // Configuration checks run first, so a mandatory or encrypted parameter with a default
            // throws before any value is read.
            CheckInvariants(mandatory);

            var value = GetValueFromContext(requestPackage.Environment, requestPackage.IsRunningInSense,
                requestPackage.QueryParams);

            value = ProcessValue(value, encryptor, fileSystemAccess);

            Validate(value, mandatory, fileSystemAccess);

            // When updateCurrentValue is false this only validates. Validate throws before this
            // point, so an invalid value is never stored.
            if (updateCurrentValue)
            {
                CurrentValue = value;
            }
        }

        public override bool HasValueFromContext(RequestPackage requestPackage)
        {
            // Checks the raw value, before default substitution, decryption or file reading.
            // GetFromSettings and the DataRequest fallback can return DefaultValue, so on those
            // paths a non-empty default counts as a value.
            return !string.IsNullOrEmpty(GetValueFromContext(requestPackage.Environment, requestPackage.IsRunningInSense,
                requestPackage.QueryParams));
        }

        public override void ResetCurrentValue()
        {
            // Once this is null, the typed accessors fall back on DefaultValue.
            CurrentValue = null;
        }

        public string GetToolTipText(
                   bool includeNoteAboutUsingFilePathInMultiLineTextBox = true //for getting tooltip without the multiline input stuff
            )
        {
            // Returns an HTML fragment: sections are joined by two line-break tags, and an empty
            // string is returned when there are no sections.
            var sSplit = "<br />";
            var messages = new List<string>();

            if (!string.IsNullOrWhiteSpace(Notes))
            {
                // Only the exact Environment.NewLine sequence is turned into a line-break tag.
                messages.Add(Notes.Replace(System.Environment.NewLine, sSplit));
            }

            if (UiType == eParameterExUIType.MultiLineTextBox & includeNoteAboutUsingFilePathInMultiLineTextBox)
            {
                var s = "Note that you can also use the  " + CONSTS.MULTILINE_INPUT_FILE_PREFIX + "c:" + Path.DirectorySeparatorChar + "path" +
                Path.DirectorySeparatorChar + "to" + Path.DirectorySeparatorChar + "file.txt style input to have this value populated from file (if permissions have been configured).";

                string url = APIConnectorBase.ConvertHelpIdToURL("helpid:multi-line-input-parameters");
                s += "See <a rel='noopener noreferrer' href='" + url + "' target='_blank'>this page</a> for more information.";
                messages.Add(s);
            }     
            
            // The fallback note appears only when the mode tries the URL first and the parameter
            // is included in the additional URL parameters.
            if (ParameterMode == eInputParameterMode.TryUrlFallBackOnSettings && AdditionalUrlParameterMode != eIncludeInAdditionalUrlParametersMode.DontInclude )
            {
                messages.Add("NOTE: If you delete this parameter (i.e. " + Key + "=...) from the generated load URL it will fall back on the value saved in settings.");
            }
            
            if (messages.Count > 0)
            {
                return string.Join(sSplit + sSplit, messages);
            }
            else
            {
                return "";
            }
        }

        public override bool HasInputParameterMode(eInputParameterMode mode)
        {
            return _parameterMode == mode;
        }

        /// <summary>
        /// Throws InvalidOperationException rather than the parameter exception, marking a mistake
        /// in how the parameter is set up rather than bad input.
        /// </summary>
        private void CheckInvariants(bool mandatory)
        {
            if (Encrypted && !string.IsNullOrEmpty(DefaultValue))
            {
                throw new InvalidOperationException("There should be no encrypted parameters with default values.");
            }

            if (mandatory && !string.IsNullOrEmpty(DefaultValue))
            {
                throw new InvalidOperationException("There should be no mandatory parameters with default values.");
            }
        }

        /// <summary>
        /// A default of "" or "10" passes, while "ten" throws, naming the key and the bad default.
        /// </summary>
        private void CheckInvariantsInt32()
        {
            int ignoredValue;
            if (!string.IsNullOrEmpty(DefaultValue) && !int.TryParse(DefaultValue, out ignoredValue))
            {
                throw new InvalidOperationException("Trying to get '" + Key +
                                                    "' value as int but DefaultValue is not set to a sensible value (" + DefaultValue + ")");
            }
        }
    }

    #region ParameterUsage helper class

    /// <summary>
    ///     A simple class to contain an underlying parameter object and whether it is mandatory
    /// </summary>
    public class ParameterUsage
    {
        /// <summary>
        /// Both fields are readonly, so the pairing is fixed once the object is constructed.
        /// </summary>
        public readonly ParameterBase Parameter;
        public readonly bool Mandatory;

        public ParameterUsage(ParameterBase parameter, bool mandatory)
        {
            Parameter = parameter;
            Mandatory = mandatory;
        }
    }

    #endregion

    #region TableSchema

    public class TableColumn
    {
        public string Name { get; private set; }
        /// <summary>
        /// Null means no type was given, and ToXml then writes an empty Type element.
        /// </summary>
        public eDataType? Type { get; private set; }

        public TableColumn(string name, eDataType? type = null)
        {
            Name = name;
            Type = type;
        }

        public XElement ToXml()
        {
            return new XElement("Column",
                new XElement("Name", Name),
#pragma warning disable 618
                new XElement("Type", Type.HasValue ? Type.ToString() : "")
#pragma warning restore 618
                );
        }
    }

    public class TableSchema
    {
        public IEnumerable<TableColumn> Columns { get; set; }
        /// <summary>
        /// Both modes are nullable and can be set only from within the assembly after construction.
        /// </summary>
        public eSchemaErrorMode? ErrorMode { get; internal set; }
        public eSchemaColumnMode? ColumnMode { get; internal set; }

        public TableSchema(IEnumerable<TableColumn> columns, eSchemaErrorMode? errorMode = null,
            eSchemaColumnMode? colMode = null)
        {
            Columns = columns;
            ErrorMode = errorMode;
            ColumnMode = colMode;
        }

        public TableSchema()
        {
        }

        /// <summary>
        /// When Columns is null, the Columns element is left out, because XElement skips null
        /// content. An unset mode is written as an empty element. The element order is ColumnMode,
        /// ErrorMode, Columns.
        /// </summary>
        public XElement ToXml()
        {
            XElement xDefCols = null;
            if (Columns != null)
            {
                xDefCols = new XElement("Columns", Columns.ToList().Select(c => c.ToXml()));
            }

            var xSchema = new XElement("TableSchema",
                new XElement("ColumnMode",
                    ColumnMode.HasValue ? ColumnMode.ToString() : ""),
                new XElement("ErrorMode",
                    ErrorMode.HasValue ? ErrorMode.ToString() : ""),
                xDefCols
                );

            return xSchema;
        }

        /// <summary>
        /// Every column is typed object, whatever TableColumn.Type says. Columns must be non-null
        /// for the loop to run, and a repeated column name makes DataColumnCollection.Add throw
        /// DuplicateNameException.
        /// </summary>
        public System.Data.DataTable CreateDataTable()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            foreach (var column in Columns)
            {
                dataTable.Columns.Add(column.Name, typeof(object));
            }

            return dataTable;
        }
    }

        #endregion
}
