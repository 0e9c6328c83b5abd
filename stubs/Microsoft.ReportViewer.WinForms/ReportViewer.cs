// Stand-in for Microsoft's ReportViewer WinForms control (Microsoft.Reporting.WinForms), which no
// registry here serves. It holds only what src/Helpers/ExportHelper.cs calls and what a caller needs
// to fill it, and stands in for a renderer and a printer: ExportDialog writes the extension's name and
// the data sources' names into the file, PrintDialog writes one line naming them to standard output.

#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion using

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer
    {
        public LocalReport LocalReport { get; } = new LocalReport();

        public void PrintDialog()
        {
            Console.WriteLine("Printed report: " + LocalReport.DataSourceNames());
        }

        public void ExportDialog(RenderingExtension extension, string deviceInfo, string fileName)
        {
            File.WriteAllText(fileName, extension.Name + ": " + LocalReport.DataSourceNames());
        }
    }

    public abstract class Report
    {
        public RenderingExtension[] ListRenderingExtensions()
        {
            return new[] { new RenderingExtension("PDF"), new RenderingExtension("Excel"), new RenderingExtension("WORD") };
        }
    }

    public class LocalReport : Report
    {
        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        internal string DataSourceNames()
        {
            return string.Join(", ", DataSources.Select(d => d.Name));
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class RenderingExtension
    {
        internal RenderingExtension(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
