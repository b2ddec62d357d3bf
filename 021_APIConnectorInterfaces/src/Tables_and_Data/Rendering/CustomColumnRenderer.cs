/*
 * Wraps a caller-supplied function as a column renderer: CreateHtml returns that function's output
 * for each cell value as given, and the constructor flag is reported unchanged as
 * MayCreateSensitiveContent.
 */
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Rendering {
    public class CustomColumnRenderer : IDataColumnRenderer {
        private readonly Func<object, string> _renderer;
        private readonly bool _sensitiveContent;

        public CustomColumnRenderer(Func<object, string> renderer, bool sensitiveContent) {
            _renderer = renderer;
            _sensitiveContent = sensitiveContent;
        }

        public string CreateHtml(object cellValue) {
            return _renderer.Invoke(cellValue);
        }

        public bool MayCreateSensitiveContent => _sensitiveContent;
    }
}
