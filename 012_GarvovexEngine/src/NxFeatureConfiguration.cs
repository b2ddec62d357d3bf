/*
 * Groups seven feature switches into one flag object whose fields map one to one onto q-prefixed
 * JSON keys. Every switch starts false, as bool fields do, until a caller or deserialization sets
 * it.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFeatureConfiguration: INxFeatureConfiguration
    {
        /// <summary>
        /// The state lives directly in these backing fields. Unlike the AbstractStructure types in
        /// this namespace, this class has no base store, so adding a switch takes a field, a
        /// property and a JsonProperty name.
        /// </summary>
        private bool _isDesktop;
        private bool _autoSave;
        private bool _publishing;
        private bool _quickDataLoad;
        private bool _uploadToCloud;
        private bool _sSOEnabled;
        private bool _colorByDisable;

        [JsonProperty("qIsDesktop")]
        public bool IsDesktop { get => _isDesktop; set => _isDesktop = value; }

        [JsonProperty("qAutoSave")]
        public bool AutoSave { get => _autoSave; set => _autoSave = value; }

        [JsonProperty("qPublishing")]
        public bool Publishing { get => _publishing; set => _publishing = value; }

        [JsonProperty("qQuickDataLoad")]
        public bool QuickDataLoad { get => _quickDataLoad; set => _quickDataLoad = value; }

        [JsonProperty("qUploadToCloud")]
        public bool UploadToCloud { get => _uploadToCloud; set => _uploadToCloud = value; }

        [JsonProperty("qSSOEnabled")]
        public bool SSOEnabled { get => _sSOEnabled; set => _sSOEnabled = value; }

        [JsonProperty("qColorByDisable")]
        public bool ColorByDisable { get => _colorByDisable; set => _colorByDisable = value; }
    }
}
