/*
 * Exports or prints a WinForms ReportViewer's local report, but only when it has at least one data
 * source. Export runs later on the WPF dispatcher. A save dialog picks the path, the file
 * extension picks a rendering extension by name, and the viewer's ExportDialog does the export.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace Zalrilia.PC.Common.Helpers
{
    public class ExportHelper
    {
        /// <summary>
        /// Returns at once, because the dialog and the export are queued on
        /// System.Windows.Application.Current's dispatcher. A WPF Application must therefore exist
        /// when this is called.
        /// </summary>
        public static void ExportReport(Microsoft.Reporting.WinForms.ReportViewer reportViewer, string fileName)
        {
            if (reportViewer.LocalReport.DataSources.Count > 0)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.FileName = fileName;
                    // Each filter entry corresponds to one of the extensions checked below: pdf,
                    // doc and xls.
                    sfd.Filter = "PDF|*.pdf|Word|*.doc|Excel|*.xls";

                    if (sfd.ShowDialog().Equals(DialogResult.OK))
                    {
                        if (string.IsNullOrWhiteSpace(sfd.FileName))
                        {
                            return;
                        }

                        // Path.GetExtension returns ".pdf", and removing the dot gives "pdf". The
                        // checks below are case-sensitive, so a path ending in ".PDF" matches
                        // nothing and shows the failure message.
                        string type = Path.GetExtension(sfd.FileName).Replace(".", "");
                        string deviceInfo = @"<DeviceInfo>   
                                    <OutputFormat>" + type + @"</OutputFormat>
                                    <PageWidth>21cm</PageWidth>
                                    <PageHeight>29.7cm</PageHeight>
                                    <MarginTop>0in</MarginTop>
                                    <MarginLeft>0in</MarginLeft>
                                    <MarginRight>0in</MarginRight>
                                    <MarginBottom>0in</MarginBottom>
                                 </DeviceInfo>";
                        deviceInfo = "";

                        RenderingExtension extension = null;
                        // Names are compared exactly with those reported by
                        // ListRenderingExtensions. If the viewer offers no extension by that name,
                        // extension stays null.
                        if (type.Equals("pdf"))
                        {
                            extension = reportViewer.LocalReport.ListRenderingExtensions().FirstOrDefault(r => r.Name.Equals("PDF"));
                        }
                        else if (type.Equals("xls"))
                        {
                            extension = reportViewer.LocalReport.ListRenderingExtensions().FirstOrDefault(r => r.Name.Equals("Excel"));
                        }
                        else if (type.Equals("doc"))
                        {
                            extension = reportViewer.LocalReport.ListRenderingExtensions().FirstOrDefault(r => r.Name.Equals("WORD"));
                        }

                        if (extension != null)
                        {
                            reportViewer.ExportDialog(extension, deviceInfo, sfd.FileName);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show("导出失败!");
                        }
                    }
                }));
            }
        }

        public static void Printeport(Microsoft.Reporting.WinForms.ReportViewer reportViewer)
        {
            // Without a data source, the print dialog is simply not shown.
            if (reportViewer.LocalReport.DataSources.Count > 0)
            {
                reportViewer.PrintDialog();
            }
        }

    }
}
