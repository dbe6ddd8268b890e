/*
 * Checks that the localized attribute classes read their text from the strings resource, and that
 * the license attribute yields the expected products and codes.
 */
using System.ComponentModel;
using System.Linq;
using Infragistics.Shared;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class LocalizedAttributesTests
	{
		[Fact]
		public void DisplayNameAndCategoryAreReadFromTheStringsResource()
		{
			// The category is pinned to exact text, while the display name is only compared with a
			// lookup of the same key.
			Assert.Equal("Appearance", new LocalizedCategoryAttribute("LC_Appearance").Category);
			Assert.Equal(SR.GetString("LC_Behavior"), new LocalizedDisplayNameAttribute("LC_Behavior").DisplayName);
			Assert.False(string.IsNullOrEmpty(new LocalizedDescriptionAttribute("LD_UltraToolbarsManager_E_ToolClick").Description));
		}

		[Fact]
		public void LicenseAttributeListsEachProductOncePerRuntimeWithCurrentAndPreviousCodes()
		{
			UltraProductInfoBase[] products = new UltraLicenseAttribute("UltraToolbarsManager").GetLicensedWithProducts();

			Assert.Equal(30, products.Length);
			// Distinct keeps the order of first appearance, so the product's codes must appear in
			// exactly this order across the thirty entries.
			Assert.Equal(new[] { "5235", "9138" }, products.Where(p => p.ProductName == "Infragistics Ultimate").Select(p => p.ProductCode).Distinct());
		}
	}
}
