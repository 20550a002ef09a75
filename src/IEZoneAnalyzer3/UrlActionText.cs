/*
 * Turns a numeric Internet Explorer URL action code into readable text, and turns an action's
 * stored setting value into a readable choice. GetActionName tries four separate lookup tables in
 * a fixed order and keeps the first non-null answer: descriptive wording, then policy wording,
 * then registry value names, then the URLACTION_ constant names. A code missing from the
 * friendlier tables therefore still gets its constant name, and a code in none of them gets a hex
 * "Unknown" label. Every lookup is a self-contained switch over literals with no fields or shared
 * state, so the methods can be called in any order. GetActionSettingText is independent of the
 * name chain: it picks a value vocabulary by action code and falls back to the plain decimal
 * number.
 */
using System;

namespace IEZoneAnalyzer3
{
    /// <summary>
    /// The class has no fields and only static methods, so it is used as a set of lookup functions
    /// and is never instantiated for its state.
    /// </summary>
    public class UrlActionText
    {
        /// <summary>
        /// Always returns a non-null string for any int, including negative values. Each helper it
        /// calls returns null to mean "this table does not list the code", and that null is the
        /// only signal that moves the chain on to the next table.
        /// </summary>
        public static string GetActionName(int iAction)
        {
            // The descriptive table answers first. For example, 0x1400 is found here as "Allow
            // active scripting", and none of the later lookups run.
            string actionText = GetUrlActionText(iAction);
            // Each later lookup runs only while actionText is still null, so an earlier table
            // always wins when two tables both list a code. Reordering these calls changes which
            // wording callers see for shared codes such as 0x1407, which reads "Allow programmatic
            // clipboard access" in the first table but "Allow paste operations via script" in the
            // policy and registry tables.
            if (actionText == null)
                actionText = GetPolicyText(iAction);
            // Reached only when both earlier tables return null. For example, 0x2702 is absent
            // from GetUrlActionText and GetPolicyText, so it takes this path and yields "Allow
            // ActiveX Filtering".
            if (actionText == null)
                actionText = GetUrlActionTextFromRegistry(iAction);
            // The constant table lists the widest range of codes. For example, 0x1202 appears in
            // none of the three descriptive tables and comes back as
            // "URLACTION_ACTIVEX_OVERRIDE_DATA_SAFETY".
            if (actionText == null)
                actionText = GetUrlActionConstant(iAction);
            // This last fallback is what guarantees a non-null result. ToString("X") prints
            // uppercase hex without padding: 0x1234 gives "Unknown (0x1234)" and 5 gives "Unknown
            // (0x5)". A negative value prints its 32-bit two's-complement form, so -1 gives
            // "Unknown (0xFFFFFFFF)".
            if (actionText == null)
                actionText = "Unknown (0x" + iAction.ToString("X") + ")";
            return actionText;
        }

        /// URL Action strings gathered from MSDN and IE9
        public static string GetUrlActionText(int iAction)
        {
            // Maps each listed code to a full-sentence label and returns null for anything else,
            // which GetActionName reads as "try the next table". C# does not allow fall-through
            // between these labels, so each case returns its own literal and nothing else.
            switch (iAction)
            {
                case 0x1001:
                    return "Download signed ActiveX controls";
                case 0x1004:
                    return "Download unsigned ActiveX controls";
                case 0x1200:
                    return "Run ActiveX controls and plug-ins";
                case 0x1201:
                    return "Initialize and script ActiveX controls not marked as safe for scripting";
                case 0x1206:
                    return "Allow scripting of Microsoft web browser control";
                case 0x1208:
                    return "Allow previously unused ActiveX controls to run without prompt (First run opt-in)";
                case 0x1209:
                    return "Allow Scriptlets";
                case 0x120A:
                    return "Display video and animation on a web page that uses a legacy media player";
                case 0x120B:
                    return "Only allow approved domains to use ActiveX without prompt (IE8+ per-site AX feature)";
                case 0x1400:
                    return "Allow active scripting";
                case 0x1402:
                    return "Scripting of Java applets";
                case 0x1405:
                    return "Script ActiveX controls marked safe for scripting";
                case 0x1406:
                    return "Access data sources across domains";
                case 0x1407:
                    return "Allow programmatic clipboard access";
                case 0x1408:
                    return "Allow cross-domain subframe resize";
                case 0x1409:
                    return "Turn on Cross-Site Scripting (XSS) Filter";
                case 0x1601:
                    return "Submit non-encrypted form data";
                case 0x1604:
                    return "Allow font downloads";
                case 0x1605:
                    // This label points the reader to 0x1C00. That code has its own entry below
                    // and its own value vocabulary in GetActionSettingText.
                    return "Run Java (See 1C00)";
                case 0x1606:
                    return "Userdata persistence";
                case 0x1607:
                    return "Navigate windows and frames across different domains";
                case 0x1608:
                    return "Allow META REFRESH";
                case 0x1609:
                    return "Display mixed content";
                case 0x160A:
                    return "Include local directory path when uploading files to a server";
                case 0x1800:
                    return "Allow installation of desktop items";
                case 0x1802:
                    return "Allow drag and drop or copy and paste files";
                case 0x1803:
                    return "Allow file downloads";
                case 0x1804:
                    return "Launching applications and files in an IFRAME";
                case 0x1805:
                    return "Launching programs and files in webview";
                case 0x1806:
                    return "Launching applications and unsafe files";
                case 0x1807:
                    return "Launch moderate-risk file types";
                case 0x1808:
                    return "Launch low-risk typically safe data file types";
                case 0x1809:
                    return "Use Pop-up Blocker";
                case 0x180B:
                    return "Allow drag-and-drop from IE";
                case 0x180C:
                    // Returns the constant name wrapped in "N/A (...)" instead of a description.
                    // Because this table answers first, GetActionName shows this wrapped form for
                    // 0x180C and never reaches the bare name in GetUrlActionConstant.
                    return "N/A (URLACTION_SHELL_EXTENSIONSECURITY)";
                case 0x180E:
                    return "Allow OpenSearch queries in Windows Explorer";
                case 0x180F:
                    return "Allow previewing and custom thumbnails of OpenSearch query results in Windows Explorer";
                // Stored values for this code are labelled in GetActionSettingText with the logon
                // list (Auto-logon, Prompt, Intranet-only, Anonymous), not the generic
                // Enable/Prompt/Disable list.
                case 0x1A00:
                    return "Logon Options";
                case 0x1A02:
                    return "Allow persistent cookies that are stored on your computer";
                case 0x1A03:
                    return "Allow per-session cookies (not stored)";
                case 0x1A04:
                    return "Do not prompt for client certificate selection when no certificates or only one certificate exists";
                case 0x1A05:
                    return "Allow 3rd party persistent cookies";
                case 0x1A06:
                    return "Allow 3rd party session cookies";
                // Stored values for this code use the cookie list in GetActionSettingText, where 0
                // means "Accept all cookies" rather than "Enable".
                case 0x1A10:
                    return "Privacy Settings";
                // Values for this code get the Java list in GetActionSettingText, where 0 means
                // "Disable Java", the opposite sense of the generic list.
                case 0x1C00:
                    return "Java permissions";
                case 0x1E05:
                    return "Software channel permissions";
                case 0x2000:
                    return "Allow binary and script behaviors";
                case 0x2001:
                    return "Run .NET Framework-reliant components signed with Authenticode";
                case 0x2004:
                    return "Run .NET Framework-reliant components not signed with Authenticode";
                case 0x2005:
                    return "Run .NET UserControls";
                case 0x2007:
                    return "Permissions for .NET Framework-reliant components with manifests";
                case 0x2100:
                    return "Enable MIME Sniffing (Open files based on content, not file extension)";
                case 0x2101:
                    return "Web sites in less privileged web content zones can navigate into this zone";
                case 0x2102:
                    return "Allow script-initiated windows without size or position constraints";
                case 0x2103:
                    return "Allow status bar updates via script";
                case 0x2104:
                    return "Allow websites to open windows without address or status bars";
                case 0x2105:
                    return "Allow websites to prompt for information using scripted windows";
                // The constant name is embedded inside this label. Since this table is consulted
                // first, GetActionName returns the whole combined string for 0x2106, not the bare
                // constant.
                case 0x2106:
                    return "IE8: URLACTION_FEATURE_DATA_BINDING -> Disables HTML data binding feature";
                case 0x2200:
                    return "Automatic prompting for file downloads";
                case 0x2201:
                    return "Automatic prompting for ActiveX controls";
                case 0x2300:
                    return "Allow web pages to use restricted protocols for active content";
                case 0x2301:
                    return "Use Phishing Filter [IE7] / SmartScreen Filter [IE8+]";
                case 0x2400:
                    return "XAML browser applications (XBAPs)"; // .NET 3.0
                case 0x2401:
                    return "XPS Documents"; // .NET 3.0
                case 0x2402:
                    return "Loose XAML files"; // .NET 3.0
                case 0x2500:
                    return "Turn on Protected Mode"; // .NET 3.0
                case 0x2600: // .NET 3.5
                    return "Enable .NET Framework setup";
                case 0x2700: // IE8
                    return "InPrivate Filtering";
                case 0x2708: // IE11
                    return "Enable dragging of content from different domains within a window";
                case 0x2709: // IE9
                    return "Enable dragging of content from different domains across windows";
                case 0x270B: // IE11
                    return "Render legacy filters";
                default:
                    return null;
            }
        }



        /// Registry values for IE zone actions
        public static string GetPolicyText(int iAction)
        {
            // Returns the shorter policy-style wording for a code, or null when the code is not
            // listed. Called directly, it can differ from GetUrlActionText for the same code; for
            // example, 0x2500 gives "Protected Mode" here and "Turn on Protected Mode" there.
            switch (iAction)
            {
                case 0x1001:
                    return "Download signed ActiveX controls";
                case 0x1004:
                    return "Download unsigned ActiveX controls";
                case 0x1200:
                    return "Run ActiveX controls and plugins";
                case 0x1201:
                    return "Initialize and script ActiveX controls not marked as safe";
                case 0x1206:
                    return "Internet Explorer web browser control";
                case 0x1208:
                    return "First-Run Opt-In";
                case 0x1209:
                    return "Scriptlets";
                case 0x120A:
                    return "Allow video and animation on a Web page that uses a legacy media player";
                case 0x120B:
                    return "Only allow approved domains to use ActiveX controls without prompt";
                case 0x1400:
                    return "Allow active scripting";
                case 0x1402:
                    return "Scripting of Java applets";
                case 0x1405:
                    return "Script ActiveX controls marked safe for scripting";
                case 0x1406:
                    return "Access data sources across domains";
                // For 0x1407 this table and the registry table agree on "Allow paste operations
                // via script", while GetUrlActionText uses different wording. Which text a caller
                // gets depends on the method it calls.
                case 0x1407:
                    return "Allow paste operations via script";
                case 0x1409:
                    return "Turn on Cross-Site Scripting (XSS) Filter";
                case 0x1601:
                    return "Submit non-encrypted form data";
                case 0x1604:
                    return "Allow font downloads";
                case 0x1606:
                    return "Userdata persistence";
                case 0x1607:
                    return "Navigate windows and frames across different domains";
                case 0x1608:
                    return "Allow META REFRESH";
                case 0x1609:
                    return "Display mixed content";
                case 0x160A:
                    return "Include local directory path when uploading files to a server";
                case 0x1800:
                    return "Allow installation of desktop items";
                case 0x1802:
                    return "Allow drag and drop or copy and paste files";
                case 0x1803:
                    return "Allow file downloads";
                case 0x1804:
                    return "Launching applications and files in an IFRAME";
                case 0x1806:
                    return "Launching programs and unsafe files";
                case 0x1809:
                    return "Use Pop-up Blocker";
                case 0x1A00:
                    return "Logon options";
                case 0x1A04:
                    return "Do not prompt for client certificate selection when no certificates or only one certificate exists.";
                case 0x1C00:
                    return "Java permissions";
                case 0x1E05:
                    return "Software channel permissions";
                case 0x2000:
                    return "Allow Binary and Script Behaviors";
                case 0x2001:
                    return "Run .NET Framework-reliant components signed with Authenticode";
                case 0x2004:
                    return "Run .NET Framework-reliant components not signed with Authenticode";
                case 0x2100:
                    return "Enable MIME Sniffing";
                case 0x2101:
                    return "Web sites in less privileged Web content zones can navigate into this zone";
                case 0x2102:
                    return "Allow script-initiated windows without size or position constraints";
                case 0x2103:
                    return "Status bar updates via script";
                case 0x2104:
                    return "Open windows without address or status bars";
                case 0x2105:
                    return "Prompt for information using scripted windows";
                case 0x2200:
                    return "Automatic prompting for file downloads";
                case 0x2201:
                    return "Automatic prompting for ActiveX controls";
                case 0x2300:
                    return "Allow active content over restricted protocols to access my computer";
                case 0x2301:
                    return "Use SmartScreen Filter";
                case 0x2400:
                    return "XAML browser applications";
                case 0x2401:
                    return "XPS documents";
                case 0x2402:
                    return "XAML Files";
                case 0x2500:
                    return "Protected Mode"; // IE7+
                case 0x2600:
                    return ".NET Framework Setup";
                case 0x2708:
                    return "Enable dragging of content from different domains within a window"; // IE11
                case 0x2709:
                    return "Enable dragging of content from different domains across windows"; // IE9
                case 0x270B:
                    return "Render legacy filters"; // IE11
                default:
                    // Null tells GetActionName to move on to the registry-name table.
                    return null;
            }
        }



        /// Registry names
        public static string GetUrlActionTextFromRegistry(int iAction)
        {
            // Returns the wording used for registry value names, or null. Some codes here carry
            // noticeably different text from the other tables. For example, 0x2001 reads "Download
            // managed code" here but "Run .NET Framework-reliant components signed with
            // Authenticode" in GetUrlActionText.
            switch (iAction)
            {
                case 0x1001:
                    return "Download signed ActiveX controls";
                case 0x1004:
                    return "Download unsigned ActiveX controls";
                case 0x1200:
                    return "Run ActiveX controls and plugins";
                case 0x1201:
                    return "Initialize and script ActiveX controls not marked as safe for scripting";
                case 0x1206:
                    return "Allow scripting of Microsoft web browser control";
                case 0x1208:
                    return "Allow previously unused ActiveX controls to run without prompt";
                case 0x1209:
                    return "Allow Scriptlets";
                case 0x120A:
                    return "Display video and animation on a webpage that does not use external media player";
                case 0x120B:
                    return "Only allow approved domains to use ActiveX without prompt";
                case 0x1400:
                    return "Active scripting";
                case 0x1402:
                    return "Scripting of Java applets";
                case 0x1405:
                    return "Script ActiveX controls marked safe for scripting";
                case 0x1406:
                    return "Access data sources across domains";
                case 0x1407:
                    return "Allow paste operations via script";
                case 0x1409:
                    return "XSSFilter";
                case 0x1601:
                    return "Submit non-encrypted form data";
                case 0x1604:
                    return "Font download";
                case 0x1606:
                    return "Userdata persistence";
                case 0x1607:
                    return "Navigate sub-frames across different domains";
                case 0x1608:
                    return "Allow META REFRESH";
                case 0x1609:
                    return "Display mixed content";
                case 0x160A:
                    return "Include local directory path when uploading files to a server";
                case 0x1802:
                    return "Drag and drop or copy and paste files";
                case 0x1803:
                    return "File download";
                case 0x1804:
                    return "Launching programs and files in an IFRAME";
                case 0x1806:
                    return "Launching programs and unsafe files";
                case 0x1809:
                    return "Use Pop-up Blocker";
                case 0x1A00:
                    return "Logon";
                case 0x1A04:
                    return "Don't prompt for client certificate selection when no certificates or only one certificate exists";
                case 0x2000:
                    return "Binary behaviors";
                case 0x2001:
                    return "Download managed code";
                case 0x2004:
                    return "Download unsigned managed code";
                case 0x2007:
                    return "Permissions for components with manifests";
                case 0x2100:
                    return "Enable MIME Sniffing";
                case 0x2101:
                    return "Web sites can open new windows in a less restrictive Web content zone";
                case 0x2102:
                    return "Allow script-initiated windows without size or position constraints";
                case 0x2103:
                    return "Allow status bar updates via script";
                case 0x2104:
                    return "Allow web sites to open windows without address or status bars";
                case 0x2105:
                    return "Allow websites to prompt for information using scripted windows";
                case 0x2201:
                    return "Automatic prompting for ActiveX controls";
                case 0x2300:
                    return "Allow active content over restricted protocols to access my computer";
                case 0x2301:
                    return "Use Phishing Filter";
                case 0x2400:
                    return "Windows Browser Applications";
                case 0x2401:
                    return "XPS documents";
                case 0x2402:
                    return "Loose XAML";
                case 0x2600:
                    return "Enable .NET Framework setup";
                // Of the three descriptive tables, only this one lists 0x2702, so this is the
                // label GetActionName returns for that code.
                case 0x2702:
                    return "Allow ActiveX Filtering"; // IE9
                case 0x2708:
                    return "Allow dragging of content between domains into the same window"; // IE11
                case 0x2709:
                    return "Allow dragging of content between domains into separate windows"; // IE10
                case 0x270B:
                    return "Enable use of legacy filters during rendering"; // IE11
                default:
                    // Null here sends GetActionName on to the URLACTION_ constant names as its
                    // last named source.
                    return null;
            }
        }


        /// URLACTION_ constants from urlmon.h
        public static string GetUrlActionConstant(int iAction)
        {
            // Returns the symbolic constant name for a code, or null. It lists many codes the
            // descriptive tables do not, such as the 0x1Dxx group and 0x160B through 0x1611, so
            // those codes are shown by constant name in GetActionName.
            switch (iAction)
            {
                // Most constant names share a prefix with other codes that have the same high
                // byte. For example, 0x12xx codes are mostly ACTIVEX_, 0x16xx codes are HTML_,
                // 0x18xx codes are SHELL_, 0x1Dxx codes are INFODELIVERY_, and 0x21xx codes are
                // FEATURE_. A few codes break the pattern, such as 0x1406 (CROSS_DOMAIN_DATA)
                // inside the 0x14xx range.
                case 0x1001:
                    return "URLACTION_DOWNLOAD_SIGNED_ACTIVEX";
                case 0x1004:
                    return "URLACTION_DOWNLOAD_UNSIGNED_ACTIVEX";
                case 0x1200:
                    return "URLACTION_ACTIVEX_RUN";
                case 0x1201:
                    return "URLACTION_ACTIVEX_OVERRIDE_OBJECT_SAFETY";
                case 0x1202:
                    return "URLACTION_ACTIVEX_OVERRIDE_DATA_SAFETY";
                case 0x1203:
                    return "URLACTION_ACTIVEX_OVERRIDE_SCRIPT_SAFETY";
                // 0x1401 sits between 0x1203 and 0x1204. C# switch labels are matched by value,
                // not position, so this ordering has no effect on results. A repeated label would
                // not compile, so each code can appear only once per table.
                case 0x1401:
                    return "URLACTION_SCRIPT_OVERRIDE_SAFETY";
                case 0x1204:
                    return "URLACTION_ACTIVEX_CONFIRM_NOOBJECTSAFETY";
                case 0x1205:
                    return "URLACTION_ACTIVEX_TREATASUNTRUSTED";
                case 0x1206:
                    return "URLACTION_ACTIVEX_NO_WEBOC_SCRIPT";
                case 0x1207:
                    return "URLACTION_ACTIVEX_OVERRIDE_REPURPOSEDETECTION";
                case 0x1208:
                    return "URLACTION_ACTIVEX_OVERRIDE_OPTIN";
                case 0x1209:
                    return "URLACTION_ACTIVEX_SCRIPTLET_RUN";
                case 0x120A:
                    return "URLACTION_ACTIVEX_DYNSRC_VIDEO_AND_ANIMATION";
                case 0x120B:
                    return "URLACTION_ACTIVEX_OVERRIDE_DOMAINLIST";
                case 0x1400:
                    return "URLACTION_SCRIPT_RUN";
                case 0x1402:
                    return "URLACTION_SCRIPT_JAVA_USE";
                case 0x1405:
                    return "URLACTION_SCRIPT_SAFE_ACTIVEX";
                case 0x1406:
                    return "URLACTION_CROSS_DOMAIN_DATA";
                case 0x1407:
                    return "URLACTION_SCRIPT_PASTE";
                case 0x1408:
                    return "URLACTION_ALLOW_XDOMAIN_SUBFRAME_RESIZE";
                case 0x1409:
                    return "URLACTION_SCRIPT_XSSFILTER";
                case 0x140A:
                    return "URLACTION_SCRIPT_NAVIGATE";
                case 0x140B:
                    return "URLACTION_PLUGGABLE_PROTOCOL_XHR";
                case 0x1601:
                    return "URLACTION_HTML_SUBMIT_FORMS";
                case 0x1602:
                    return "URLACTION_HTML_SUBMIT_FORMS_FROM";
                case 0x1603:
                    return "URLACTION_HTML_SUBMIT_FORMS_TO";
                case 0x1604:
                    return "URLACTION_HTML_FONT_DOWNLOAD";
                case 0x1605:
                    return "URLACTION_HTML_JAVA_RUN";
                case 0x1606:
                    return "URLACTION_HTML_USERDATA_SAVE";
                case 0x1607:
                    return "URLACTION_HTML_SUBFRAME_NAVIGATE";
                case 0x1608:
                    return "URLACTION_HTML_META_REFRESH";
                case 0x1609:
                    return "URLACTION_HTML_MIXED_CONTENT";
                case 0x160A:
                    return "URLACTION_HTML_INCLUDE_FILE_PATH";
                case 0x160B:
                    return "URLACTION_HTML_ALLOW_INJECTED_DYNAMIC_HTML";
                case 0x160C:
                    return "URLACTION_HTML_REQUIRE_UTF8_DOCUMENT_CODEPAGE";
                case 0x160D:
                    return "URLACTION_HTML_ALLOW_CROSS_DOMAIN_CANVAS";
                case 0x160E:
                    return "URLACTION_HTML_ALLOW_WINDOW_CLOSE";
                case 0x160F:
                    return "URLACTION_HTML_ALLOW_CROSS_DOMAIN_WEBWORKER";
                case 0x1610:
                    return "URLACTION_HTML_ALLOW_CROSS_DOMAIN_TEXTTRACK";
                case 0x1611:
                    return "URLACTION_HTML_ALLOW_INDEXEDDB";
                case 0x1800:
                    return "URLACTION_SHELL_INSTALL_DTITEMS";
                case 0x1802:
                    return "URLACTION_SHELL_MOVE_OR_COPY";
                case 0x1803:
                    return "URLACTION_SHELL_FILE_DOWNLOAD";
                case 0x1804:
                    return "URLACTION_SHELL_VERB";
                case 0x1805:
                    return "URLACTION_SHELL_WEBVIEW_VERB";
                case 0x1806:
                    return "URLACTION_SHELL_EXECUTE_HIGHRISK";
                case 0x1807:
                    return "URLACTION_SHELL_EXECUTE_MODRISK";
                case 0x1808:
                    return "URLACTION_SHELL_EXECUTE_LOWRISK";
                case 0x1809:
                    return "URLACTION_SHELL_POPUPMGR";
                case 0x180A:
                    return "URLACTION_SHELL_RTF_OBJECTS_LOAD";
                case 0x180B:
                    return "URLACTION_SHELL_ENHANCED_DRAGDROP_SECURITY";
                case 0x180C:
                    return "URLACTION_SHELL_EXTENSIONSECURITY";
                case 0x180D:
                    return "URLACTION_SHELL_SECURE_DRAGSOURCE";
                case 0x180E:
                    return "URLACTION_SHELL_REMOTEQUERY";
                case 0x180F:
                    return "URLACTION_SHELL_PREVIEW";
                case 0x1810:
                    return "URLACTION_SHELL_SHARE";
                case 0x1811:
                    return "URLACTION_SHELL_ALLOW_CROSS_SITE_SHARE";
                case 0x1A00:
                    return "URLACTION_CREDENTIALS_USE";
                case 0x1A01:
                    return "URLACTION_AUTHENTICATE_CLIENT";
                case 0x1A02:
                    return "URLACTION_COOKIES";
                case 0x1A03:
                    return "URLACTION_COOKIES_SESSION";
                case 0x1A04:
                    return "URLACTION_CLIENT_CERT_PROMPT";
                case 0x1A05:
                    return "URLACTION_COOKIES_THIRD_PARTY";
                case 0x1A06:
                    return "URLACTION_COOKIES_SESSION_THIRD_PARTY";
                case 0x1A10:
                    return "URLACTION_COOKIES_ENABLED";
                case 0x1C00:
                    return "URLACTION_JAVA_PERMISSIONS";
                case 0x1D00:
                    return "URLACTION_INFODELIVERY_NO_ADDING_CHANNELS";
                case 0x1D01:
                    return "URLACTION_INFODELIVERY_NO_EDITING_CHANNELS";
                case 0x1D02:
                    return "URLACTION_INFODELIVERY_NO_REMOVING_CHANNELS";
                case 0x1D03:
                    return "URLACTION_INFODELIVERY_NO_ADDING_SUBSCRIPTIONS";
                case 0x1D04:
                    return "URLACTION_INFODELIVERY_NO_EDITING_SUBSCRIPTIONS";
                case 0x1D05:
                    return "URLACTION_INFODELIVERY_NO_REMOVING_SUBSCRIPTIONS";
                case 0x1D06:
                    return "URLACTION_INFODELIVERY_NO_CHANNEL_LOGGING";
                case 0x1E05:
                    return "URLACTION_CHANNEL_SOFTDIST_PERMISSIONS";
                // 0x2005 placed before 0x2000 is likewise harmless, because the switch matches on
                // value and not on source order.
                case 0x2005:
                    return "URLACTION_DOTNET_USERCONTROLS";
                case 0x2000:
                    return "URLACTION_BEHAVIOR_RUN";
                case 0x2100:
                    return "URLACTION_FEATURE_MIME_SNIFFING";
                case 0x2101:
                    return "URLACTION_FEATURE_ZONE_ELEVATION";
                case 0x2102:
                    return "URLACTION_FEATURE_WINDOW_RESTRICTIONS";
                case 0x2103:
                    return "URLACTION_FEATURE_SCRIPT_STATUS_BAR";
                case 0x2104:
                    return "URLACTION_FEATURE_FORCE_ADDR_AND_STATUS";
                case 0x2105:
                    return "URLACTION_FEATURE_BLOCK_INPUT_PROMPTS";
                case 0x2106:
                    return "URLACTION_FEATURE_DATA_BINDING";
                case 0x2107:
                    return "URLACTION_FEATURE_CROSSDOMAIN_FOCUS_CHANGE";
                case 0x2200:
                    return "URLACTION_AUTOMATIC_DOWNLOAD_UI";
                case 0x2201:
                    return "URLACTION_AUTOMATIC_ACTIVEX_UI";
                case 0x2300:
                    return "URLACTION_ALLOW_RESTRICTEDPROTOCOLS";
                case 0x2301:
                    return "URLACTION_ALLOW_APEVALUATION";
                case 0x2302:
                    return "URLACTION_ALLOW_XHR_EVALUATION";
                case 0x2400:
                    return "URLACTION_WINDOWS_BROWSER_APPLICATIONS";
                case 0x2401:
                    return "URLACTION_XPS_DOCUMENTS";
                case 0x2402:
                    return "URLACTION_LOOSE_XAML";
                case 0x2500:
                    return "URLACTION_LOWRIGHTS";
                case 0x2600: // .NET 3.5
                    return "URLACTION_WINFX_SETUP";
                case 0x2700: // IE8
                    return "URLACTION_INPRIVATE_BLOCKING";
                case 0x2701: // IE9 (undocumented)
                    return "URLACTION_ALLOW_AUDIO_VIDEO";
                case 0x2702: // IE9 (undocumented)
                    return "URLACTION_ALLOW_ACTIVEX_FILTERING";
                case 0x2703: // IE9 (undocumented)
                    return "URLACTION_ALLOW_STRUCTURED_STORAGE_SNIFFING";
                case 0x2704: // IE10 (undocumented)
                    return "URLACTION_ALLOW_AUDIO_VIDEO_PLUGINS";
                case 0x2705: // IE10 (undocumented)
                    return "URLACTION_ALLOW_ZONE_ELEVATION_VIA_OPT_OUT";
                case 0x2706: // IE10 (undocumented)
                    return "URLACTION_ALLOW_ZONE_ELEVATION_OPT_OUT_ADDITION";
                case 0x2708: // IE11 (undocumented)
                    return "URLACTION_ALLOW_CROSSDOMAIN_DROP_WITHIN_WINDOW";
                case 0x2709: // IE10 (undocumented)
                    return "URLACTION_ALLOW_CROSSDOMAIN_DROP_ACROSS_WINDOWS";
                case 0x270A: // IE11 (undocumented)
                    return "URLACTION_ALLOW_CROSSDOMAIN_APPCACHE_MANIFEST";
                case 0x270B: // IE11 (undocumented)
                    return "URLACTION_ALLOW_RENDER_LEGACY_DXTFILTERS";
                default:
                    // Null here is what makes GetActionName build its "Unknown (0x...)" text.
                    return null;
            }
        }


        /// <summary>
        /// Turns a stored setting value into a label, using a vocabulary chosen by dwAction. It
        /// never returns null. Any value without a named case comes back as int.ToString(), a plain
        /// decimal number, not hex as in GetActionName's fallback.
        /// </summary>
        public static string GetActionSettingText(int dwAction, int dwValue)
        {
            // The outer switch picks the vocabulary and the inner switch matches the value. Every
            // inner switch ends in a returning default, so each outer case always returns and
            // control never falls through to the next action code.
            switch (dwAction)
            {
                // Logon values step in units of 0x10000; for example, 0x00020000 gives
                // "Intranet-only". An unlisted value such as 0x00040000 is shown in decimal as
                // "262144".
                case 0x1A00:
                    switch (dwValue)
                    {
                        case 0x00000000: return "Auto-logon";
                        case 0x00010000: return "Prompt";
                        case 0x00020000: return "Intranet-only";
                        case 0x00030000: return "Anonymous";
                        default: return dwValue.ToString();
                    }
                // Cookie settings use small values: 0, 1 and 3 are named. The value 2 has no
                // entry, so it returns "2".
                case 0x1A10:
                    switch (dwValue)
                    {
                        case 0x00000000: return "Accept all cookies";
                        case 0x00000001: return "Accept some cookies";
                        case 0x00000003: return "Block all cookies";
                        default: return dwValue.ToString();
                    }
                // 0x00800000 is matched as "Custom"; unmatched, it would print as "8388608". Here
                // 0 means "Disable Java", while the same 0 under the default branch means
                // "Enable".
                case 0x1C00:
                    switch (dwValue)
                    {
                        case 0x00800000: return "Custom";
                        case 0x00000000: return "Disable Java";
                        case 0x00010000: return "High safety";
                        case 0x00020000: return "Med safety";
                        case 0x00030000: return "Low safety";
                        default: return dwValue.ToString();
                    }
                // 0 has no entry in this list, so a zero value for this action returns "0" rather
                // than "Enable".
                case 0x1E05:
                    switch (dwValue)
                    {
                        case 0x00010000: return "High";
                        case 0x00020000: return "Medium";
                        case 0x00030000: return "Low";
                        default: return dwValue.ToString();
                    }
                // The two stacked labels share one list: the generic three values plus 0x00010000
                // as "Admin-approved". For example, (0x2000, 0x10000) gives "Admin-approved",
                // while the same value under an action in the default branch gives "65536".
                case 0x1200:
                case 0x2000:
                    switch (dwValue)
                    {
                        case 0x00010000: return "Admin-approved";
                        case 0x00000000: return "Enable";
                        case 0x00000003: return "Disable";
                        case 0x00000001: return "Prompt";
                        default: return dwValue.ToString();
                    }
                // Only two values are named for this action. For example, 0 returns "0" here
                // instead of "Enable".
                case 0x2007:
                    switch (dwValue)
                    {
                        case 0x00000003: return "Disable";
                        case 0x00010000: return "High safety";
                        default: return dwValue.ToString();
                    }
                // Every other action code, including codes no table lists, uses the generic list:
                // 0 is "Enable", 1 is "Prompt" and 3 is "Disable". The value 2 is not named, so it
                // returns "2".
                default:
                    switch (dwValue)
                    {
                        case 0x00000000: return "Enable";
                        case 0x00000003: return "Disable";
                        case 0x00000001: return "Prompt";
                        default: return dwValue.ToString();
                    }
            }
        }
    }
}
