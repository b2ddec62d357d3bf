/*
 * Carries the text and flow tools a message window needs. The constructor fills the title, header,
 * message and the optional command-line help settings, which default to off. The link and product
 * image are set afterwards and stay null until a caller assigns them.
 */
using System.Windows.Media;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Args
{
    public class MessageWindowArgs
    {
        public IFlowTools FlowTools { get; set; }
        public string Title { get; set; }

        public string Header { get; set; }

        public string Message { get; set; }

        public bool IsCommandLineHelp { get; set; }
        public string CommandLineHelpPath { get; set; }
        public MessageWindowArgs(IFlowTools flowTools, string title, string header, string message, bool isCommandLineHelp = false, string commandLineHelpPath = "")
        {
            FlowTools = flowTools;
            Title = title;
            Header = header;
            Message = message;
            IsCommandLineHelp = isCommandLineHelp;
            CommandLineHelpPath = commandLineHelpPath;
        }

        public string LinkPath { get; set; }
        public string LinkText { get; set; }

        public ImageSource ProductImage { get; set; }
    }
}
