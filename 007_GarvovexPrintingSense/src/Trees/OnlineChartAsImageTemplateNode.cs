/*
 * Describes a chart rendered live from an app into a positioned image. CreateContentNodeRequest
 * passes AppId, Id, Type, JsOpts and EngineUrl, together with a connection string for the online
 * navigator. ApplyResponse wraps the returned image in one FloatingImageContentNode at the node's
 * position and resizes it when the output settings differ. ApplyFailure gives an empty image at
 * that spot instead.
 */
using Aspose.Imaging;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Sense.Requests;
using SelneTro.Common.Communication.REST.Server;
using System;
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Trees
{
    public class OnlineChartAsImageTemplateNode : OnlineTemplateNode, IHasFloatingPosition, IHasZIndex
    {
        public ImageSettings CaptureImageSettings { get; set; }
        public ImageSettings OutputImageSettings { get; set; }
        public bool SkipResize { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }

        public ICallContext CallContext { get; set; }

        public string AppId { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public string JsOpts { get; set; }
        public string EngineUrl { get; set; }

        /// <summary>
        /// Unlike the offline node, this does not check for proxyUrl first. The string also adds
        /// App: app A with proxyUrl P, isDesktopMode true and no debugger gives
        /// Navigator=OnlineSense;Proxy=P;App=A;Desktop=true;Debug=False.
        /// </summary>
        public override IContentNodeRequest CreateContentNodeRequest(TcTransformationContext config)
        {
            return new OnlineChartAsImageContentNodeRequest(CallContext,
                $"Navigator=OnlineSense;Proxy={config.Configuration.VariableMap["proxyUrl"]};App={AppId};Desktop={config.Configuration.VariableMap["isDesktopMode"]};Debug={System.Diagnostics.Debugger.IsAttached}",
                AppId, Id, Type, JsOpts, CaptureImageSettings, EngineUrl);
        }

        public override IEnumerable<ContentNode> ApplyResponse(IContentNodeResponse response, TcTransformationContext config)
        {
            var r = response as ImageContentNodeResponse;
            if (r == null)
                throw new Exception("Wrong content node response type");

            var n = (OnlineChartAsImageTemplateNode)this;
            var node = new FloatingImageContentNode
            {
                RawBytes = r.RawData,
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex
            };

            // Resizing runs only when SkipResize is false and OutputImageSettings is set and
            // differs from CaptureImageSettings in width, height or DPI, so capture settings must
            // be present whenever output settings are. A 1000x500 capture with 500x250 output is
            // scaled bicubically to 500x250.
            if (!SkipResize &&
                OutputImageSettings != null &&
                (OutputImageSettings.Width != CaptureImageSettings.Width ||
                OutputImageSettings.Height != CaptureImageSettings.Height ||
                OutputImageSettings.DPI != CaptureImageSettings.DPI))
            {
                using (var dstBmpData = new System.IO.MemoryStream())
                using (var srcBmpData = new System.IO.MemoryStream(r.RawData))
                using (var bmp = Image.Load(srcBmpData))
                {
                    bmp.Resize(OutputImageSettings.Width, OutputImageSettings.Height, ResizeType.Bicubic);
                    bmp.Save(dstBmpData);
                    // Replaces the node's bytes with the re-encoded, resized image.
                    node.RawBytes = dstBmpData.ToArray();
                }
            }

            return new[] { node };
        }

        /// <summary>
        /// Returns a zero-length image so the chart's position and z-order stay in the layout after
        /// a failed render.
        /// </summary>
        public override IEnumerable<ContentNode> ApplyFailure(FailureContentNodeResponse response, TcTransformationContext config)
        {
            var n = (OnlineChartAsImageTemplateNode)this;
            return new[] { new FloatingImageContentNode
            {
                RawBytes = new byte[0],
                Left = n.Left,
                Top = n.Top,
                Width = n.Width,
                Height = n.Height,
                ZIndex = n.ZIndex
            } };
        }
    }
}
