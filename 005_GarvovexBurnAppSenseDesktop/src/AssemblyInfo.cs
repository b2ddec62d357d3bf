using Garvovex.Burn.App.Sense.Desktop;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// The class the Burn engine's host starts (BootstrapperCore.config names this assembly).
[assembly: BootstrapperApplication(typeof(SenseDesktopBootstrapperApp))]
