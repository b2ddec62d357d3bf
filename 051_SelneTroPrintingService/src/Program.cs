using System;
using System.IO;
using Autofac;
using Autofac.Features.Indexed;
using Garvovex.Printing;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Sense.Mashup;

namespace SelneTroPrintingService
{
    /// <summary>
    /// The printing service in desktop mode: it registers the printing core (027), the printing service's
    /// module (007, with its logging from 034), starts the rendering manager and turns one report template
    /// file into its output file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit codes: 2 for wrong arguments, 1 for any failure, 0 once the output is written.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SelneTroPrintingService.exe <template.json> <output file>");
                return 2;
            }
            try
            {
                var meta = Run(ReportTemplate.Load(args[0]), args[1]);
                Console.WriteLine($"{args[1]}: {meta.MediaType}");
                return 0;
            }
            catch (Exception e)
            {
                // GetBaseException prints the innermost cause, e.g. the error inside the
                // AggregateException that output.Result throws when the output task fails.
                Console.Error.WriteLine($"report failed: {e.GetBaseException().Message}");
                return 1;
            }
        }

        /// <summary>
        /// Produces the report of the template into outputPath and returns what was written.
        /// </summary>
        public static CompositionMeta Run(ReportTemplate template, string outputPath)
        {
            var storagePath = Path.Combine(Path.GetTempPath(), "SelneTroPrintingService");
            var builder = new ContainerBuilder();
            builder.RegisterModule<GarvovexPrintingModule>();
            builder.RegisterModule(new Garvovex.Printing.Sense.Module(true, template.Proxy, storagePath, "127.0.0.1", 0, 3600, null));
            builder.RegisterType<ContentResolver>().As<IContentResolver>().SingleInstance();
            // Single instances: the ReportService resolved for Failure and the
            // FileCompositionService resolved for Output must be the very objects that process the
            // report.
            builder.RegisterType<ReportService>().AsSelf().As<ITreeTransformationService>().SingleInstance();
            builder.Register(c => new FileCompositionService(c.Resolve<IIndex<Type, IComposer>>(), outputPath)).AsSelf().As<ICompositionService>().SingleInstance();

            using (var container = builder.Build())
            {
                var renderingManager = container.Resolve<RenderingManager>();
                // Networking starts before processing; finally stops it on failure too, before the
                // container is disposed.
                renderingManager.StartNetworking();
                try
                {
                    var report = template.CreateReportRequest();
                    container.Resolve<ITreeTransformationService>().Process(report);
                    var output = container.Resolve<FileCompositionService>().Output.Task;
                    var failure = container.Resolve<ReportService>().Failure.Task;
                    // Waits with no timeout for whichever task ends first.
                    System.Threading.Tasks.Task.WaitAny(output, failure);
                    // Checked first, so a failure wins even when both tasks have completed.
                    if (failure.IsCompleted)
                        throw failure.Result;
                    return output.Result;
                }
                finally
                {
                    renderingManager.StopNetworking();
                }
            }
        }
    }
}
