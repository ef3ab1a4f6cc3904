/*
 * Holds one hiscores row; every field stays an unparsed string, so numeric sorting or comparison
 * needs parsing first.
 */
using System.IO.Compression;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace NostalgiaLauncher
{
    public class SkillInfo
    {
        public string Rank { get; set; }
        public string Name { get; set; }
        public string Level { get; set; }
        public string Experience { get; set; }
    }
}
