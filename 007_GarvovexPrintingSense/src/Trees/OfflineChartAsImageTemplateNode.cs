using Aspose.Imaging;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Template;
using Garvovex.Printing.Sense.Requests;
using SelneTro.Common.Communication.REST.Server;
using System;

namespace Garvovex.Printing.Sense.Trees
{
    public class OfflineChartAsImageTemplateNode : TemplateNode, IHasFloatingPosition, IHasZIndex
    {
        public ImageSettings CaptureImageSettings { get; set; }
        public ImageSettings OutputImageSettings { get; set; }
        public bool SkipResize { get; set; }

        public string SnapshotData { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }

        public string LanguageCode { get; set; }

        public string ThemeName { get; set; }
        public ICallContext CallContext { get; set; }

        public override IContentNodeRequest CreateContentNodeRequest(TcTransformationConfig config)
        {
            if (!config.VariableMap.ContainsKey("proxyUrl"))
                throw new Exception(string.Format("{0} variable is required", "proxyUrl"));

            return new OfflineChartAsImageContentNodeRequest(CallContext,
                $"Navigator=OfflineSense;Proxy={config.VariableMap["proxyUrl"]};Desktop={config.VariableMap["isDesktopMode"]};Debug={System.Diagnostics.Debugger.IsAttached}",
                SnapshotData, CaptureImageSettings, LanguageCode, ThemeName);
        }

        public override ContentNode ApplyResponse(IContentNodeResponse response, TreeNode parent, TcTransformationConfig config)
        {
            var r = response as ImageContentNodeResponse;
            if (r == null)
                throw new Exception("Wrong content node response type");

            var n = (OfflineChartAsImageTemplateNode)this;
            var node = new FloatingImageContentNode
            {
                RawBytes = r.RawData,
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex
            };

            if (!SkipResize &&
                OutputImageSettings != null &&
                (OutputImageSettings.Width != CaptureImageSettings.Width ||
                OutputImageSettings.Height != CaptureImageSettings.Height ||
                OutputImageSettings.Dpi != CaptureImageSettings.Dpi))
            {
                using (var dstBmpData = new System.IO.MemoryStream())
                using (var srcBmpData = new System.IO.MemoryStream(r.RawData))
                using (var bmp = Image.Load(srcBmpData))
                {
                    bmp.Resize(OutputImageSettings.Width, OutputImageSettings.Height, ResizeType.Bicubic);
                    bmp.Save(dstBmpData);
                    node.RawBytes = dstBmpData.ToArray();
                }
            }

            return node;
        }

        public override ContentNode ApplyFailure(FailureContentNodeResponse response, TreeNode parent, TcTransformationConfig config)
        {
            var n = (OfflineChartAsImageTemplateNode)this;
            return new FloatingImageContentNode
            {
                RawBytes = new byte[0],
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex
            };
        }
    }
}
