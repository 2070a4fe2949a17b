/*
 * Opens a document section's file on the local machine. OpenDocumentNative gets the file name from
 * DBSeeker.GetSectionFilename and builds the path from the data folder and a folder derived from
 * the document id. It sends PDFs to a bundled viewer when the registry checks call for it, and
 * gives other files to Process.Start. StartEmbeddedPDFViewer takes the viewer's language from the
 * UI culture and uses HasResources to fall back to English.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Data.SQLite;
using Microsoft.Win32;
using Dapper;
using System.Linq.Expressions;
using System.Globalization;

namespace VelriNo.Web.Utils
{
  public class DocumentViewer
  {
    private static string PDF_VIEWER_COMMAND = "SumatraPDF.exe";

    public static void OpenDocumentNative(int docId, int sectionNumber, string appPath)
    {
      var filename = DBSeeker.GetSectionFilename(docId, sectionNumber);
      if (filename == null)
      {
        return;
      }

      string fullPath = Path.Combine(Models.DataContext.Current.DataPath, GetDocumentFolder(docId));
      fullPath = Path.Combine(fullPath, filename);
      var ext = Path.GetExtension(fullPath);
      if (!String.IsNullOrEmpty(ext) && ext.ToLower() == ".pdf")
      {
        // The bundled viewer is used when the only registered PDF handler is one specific ProgID,
        // or when no handler is registered; in all other cases the PDF opens like any other file.
        if (HasInstalledWindowsReader())
        {
          StartEmbeddedPDFViewer(fullPath, appPath);
          return;
        }
        else if (!HasInstalledPDFViewer())
        {
          StartEmbeddedPDFViewer(fullPath, appPath);
          return;
        }
      }

      System.Diagnostics.Process.Start(fullPath);
    }

    public static void StartEmbeddedPDFViewer(string fullPath, string appPath)
    {
      var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
      string lang = culture.TwoLetterISOLanguageName;
      if (!HasResources(culture.Name))
        lang = "en";
      else if (lang.StartsWith("zh", StringComparison.InvariantCultureIgnoreCase))
        lang = "cn";
      else if (lang.StartsWith("el", StringComparison.InvariantCultureIgnoreCase))
        lang = "gr";

      var uri = new Uri(appPath);
      if (uri.Segments.Length > 0) 
      {
        // Strips the last URI segment, unescaped, from appPath to get its parent folder, with
        // forward slashes turned into backslashes so the match works on a Windows path.
        var ind = appPath.LastIndexOf(Uri.UnescapeDataString(uri.Segments[uri.Segments.Length - 1]).Replace("/", "\\"));

        // E.g. for appPath C:\Site\web\ the last segment is web/, so the prefix is C:\Site\ and
        // the viewer folder is C:\Site\PDFViewer, or C:\Site\Bin\PDFViewer if the first doesn't
        // exist.
        string exePath = appPath.Substring(0, ind) + "PDFViewer";
        if (!Directory.Exists(exePath)) {
            exePath = appPath.Substring(0, ind) + "Bin\\PDFViewer";
        }
        
        var startInfo = new ProcessStartInfo(exePath + "\\" + PDF_VIEWER_COMMAND) {
                    UseShellExecute = false,
                    Arguments = "\"" + fullPath + "\" -bgcolor #EBF0F3 -esc-to-exit -lang " + lang
                };
        System.Diagnostics.Process.Start(startInfo);
      }
    }

    public static bool HasInstalledWindowsReader()
    {
      using RegistryKey rk = Registry.ClassesRoot.OpenSubKey(".pdf");
      if (rk == null) return false;
      using RegistryKey openWithProgids = rk.OpenSubKey("OpenWithProgids");
      if (openWithProgids == null) return false;
      // Exactly one ProgID value must exist, and its name must equal the given identifier.
      if (openWithProgids.ValueCount != 1) return false;
      if (openWithProgids.GetValueNames()[0] == "AppX86746z2101ayy2ygv3g96e4eqdf8r99j") return true;
      return false;
    }

    public static bool HasInstalledPDFViewer()
    {
      using RegistryKey rk = Registry.ClassesRoot.OpenSubKey(".pdf");
      if (rk == null) return false;
      using RegistryKey openWithProgids = rk.OpenSubKey("OpenWithProgids");
      if (openWithProgids == null) return false;
      // Any registered ProgID counts as an installed viewer.
      if (openWithProgids.ValueCount > 0) return true;
      return false;
    }

    public static bool HasResources(string cultureName)
    {
      // English needs no satellite lookup; zh-CN and zh-CHS are looked up as zh-hans.
      if (cultureName == "en" || cultureName == "en-US")
        return true;
      if (string.Compare(cultureName, "zh-CN", true) == 0
        || string.Compare(cultureName, "zh-CHS", true) == 0)
          cultureName = "zh-hans";
      var culture = CultureInfo.GetCultureInfo(cultureName);
      bool found = false;
      try {
        // A missing satellite assembly throws, so the neutral language (e.g. de for de-AT) is
        // tried next; found stays false if both fail.
        System.Reflection.Assembly.GetExecutingAssembly().GetSatelliteAssembly(culture);
        found = true;
      } catch {
        try {
          System.Reflection.Assembly.GetExecutingAssembly().GetSatelliteAssembly(CultureInfo.GetCultureInfo(culture.TwoLetterISOLanguageName));
          found = true;
        } catch {
        }
      }
      return found;
    }

    private static string GetDocumentFolder(int documentID)
    {
      // Each of the top three bytes of the id becomes a three-digit folder, followed by the full
      // id in ten digits, e.g. 16909060 gives 001, 002, 003, 0016909060.
      return String.Concat((documentID >> 24).ToString("000"), Path.DirectorySeparatorChar, (documentID >> 16 & 0xff).ToString("000"), Path.DirectorySeparatorChar, (documentID >> 8 & 0xff).ToString("000"), Path.DirectorySeparatorChar, documentID.ToString("0000000000"));
    }
  }
}
