/*
 * Builds, once in the static constructor, the array of product entries that this license attribute
 * reports through GetLicensedWithProducts. Two product codes are derived from a fixed version
 * string. For each of five product names, AddProduct is called once with a code built from the
 * previous code and once with a code built from the current code. Each call adds three
 * CLR-specific registry subpaths and GUIDs, giving 30 entries in all. Every instance returns the
 * same shared array.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
    {
        private static readonly UltraProductInfoBase[] products;

        static UltraLicenseAttribute()
        {
            Version version = new Version("23.1.20231.111");
            byte major = (byte)version.Major;
            byte minor = (byte)version.Minor;
            // With the version "23.1.20231.111", major is 23 and minor is 1, so codeNumber = 23 *
            // 2 + 1 - 23 + 14 = 38. The byte operands are widened to int for the arithmetic.
            int codeNumber = major * 2 + minor - 23 + 14;
            string currentCode = codeNumber.ToString("00");
            // Format "00" pads to at least two digits: 38 - 3 = 35 gives "35", a value of 7 would
            // give "07", and a value of 100 or more keeps all its digits.
            string previousCode = (codeNumber - 3).ToString("00");

            Guid ultimateClr2 = new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}");
            Guid ultimateClr3 = new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}");
            Guid ultimateClr4 = new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}");
            Guid professionalClr2 = new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}");
            Guid professionalClr3 = new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}");
            Guid professionalClr4 = new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}");
            Guid selectClr2 = new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}");
            Guid selectClr3 = new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}");
            Guid selectClr4 = new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}");
            Guid windowsFormsClr2 = new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}");
            Guid windowsFormsClr3 = new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}");
            Guid windowsFormsClr4 = new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}");
            Guid winClientClr2 = new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}");
            Guid winClientClr3 = new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}");
            Guid winClientClr4 = new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}");

            List<UltraProductInfoBase> list = new List<UltraProductInfoBase>();

            // Each product appears twice: first with one two-digit prefix joined to the previous
            // code, then with another prefix joined to the current code. Here "52" + "35" gives
            // "5235" and "91" + "38" gives "9138".
            AddProduct(list, "Infragistics Ultimate", "Infragistics\\NetAdvantage", "52" + previousCode, ultimateClr2, ultimateClr3, ultimateClr4, major, minor);
            AddProduct(list, "Infragistics Ultimate", "Infragistics\\NetAdvantage", "91" + currentCode, ultimateClr2, ultimateClr3, ultimateClr4, major, minor);
            AddProduct(list, "Infragistics Professional", "Infragistics\\NetAdvantage\\Net", "53" + previousCode, professionalClr2, professionalClr3, professionalClr4, major, minor);
            AddProduct(list, "Infragistics Professional", "Infragistics\\NetAdvantage\\Net", "92" + currentCode, professionalClr2, professionalClr3, professionalClr4, major, minor);
            AddProduct(list, "NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full", "54" + previousCode, selectClr2, selectClr3, selectClr4, major, minor);
            AddProduct(list, "NetAdvantage Select", "Infragistics\\NetAdvantage\\Net\\Full", "93" + currentCode, selectClr2, selectClr3, selectClr4, major, minor);
            AddProduct(list, "Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms", "28" + previousCode, windowsFormsClr2, windowsFormsClr3, windowsFormsClr4, major, minor);
            AddProduct(list, "Infragistics Windows Forms", "Infragistics\\NetAdvantage\\Net\\Self\\WinForms", "48" + currentCode, windowsFormsClr2, windowsFormsClr3, windowsFormsClr4, major, minor);
            AddProduct(list, "NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms", "57" + previousCode, winClientClr2, winClientClr3, winClientClr4, major, minor);
            AddProduct(list, "NetAdvantage Win Client", "Infragistics\\NetAdvantage\\Net\\Full\\WinForms", "95" + currentCode, winClientClr2, winClientClr3, winClientClr4, major, minor);

            // The returned array keeps the list's order: by call first, then by CLR subpath within
            // each call.
            products = list.ToArray();
        }

        internal UltraLicenseAttribute(string componentName)
            : base(componentName)
        {
        }

        public override UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // Returns the array built by the static constructor, not a copy, so every caller gets
            // the same instance.
            return products;
        }

        // Adds one entry per supported CLR version for the given product and code.
        private static void AddProduct(List<UltraProductInfoBase> list, string productName, string registryPath, string productCode, Guid clr2Guid, Guid clr3Guid, Guid clr4Guid, byte major, byte minor)
        {
            // The three entries differ only in the registry subpath suffix and GUID. Product name,
            // code, the true flag, ProductType.Standard and the version bytes are the same for all
            // three.
            list.Add(new UltraProductInfo(productName, registryPath + "\\CLR2x", productCode, clr2Guid, true, ProductType.Standard, major, minor));
            list.Add(new UltraProductInfo(productName, registryPath + "\\CLR3x", productCode, clr3Guid, true, ProductType.Standard, major, minor));
            list.Add(new UltraProductInfo(productName, registryPath + "\\CLR4x", productCode, clr4Guid, true, ProductType.Standard, major, minor));
        }
    }
}
