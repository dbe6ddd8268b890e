// Stand-in for the base library's licensing types: the members that the toolbars library calls.
// It holds product descriptions only; it checks no licence and knows no key.
using System;

namespace Infragistics.Shared
{
	/// <summary>Kinds of product a licence may be issued for.</summary>
	public enum ProductType
	{
		Standard,
		Trial,
	}

	/// <summary>Describes a product whose licence may cover a component.</summary>
	public abstract class UltraProductInfoBase
	{
		protected UltraProductInfoBase(string productName, string registryPath, string productCode, Guid productGuid, ProductType productType, byte majorVersion, byte minorVersion)
		{
			this.ProductName = productName;
			this.RegistryPath = registryPath;
			this.ProductCode = productCode;
			this.ProductGuid = productGuid;
			this.ProductType = productType;
			this.MajorVersion = majorVersion;
			this.MinorVersion = minorVersion;
		}

		public string ProductName { get; }
		public string RegistryPath { get; }
		public string ProductCode { get; }
		public Guid ProductGuid { get; }
		public ProductType ProductType { get; }
		public byte MajorVersion { get; }
		public byte MinorVersion { get; }
	}

	/// <summary>A product description as the component's licence attribute lists it.</summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		public UltraProductInfo(string productName, string registryPath, string productCode, Guid productGuid, bool isSuite, ProductType productType, byte majorVersion, byte minorVersion)
			: base(productName, registryPath, productCode, productGuid, productType, majorVersion, minorVersion)
		{
			this.IsSuite = isSuite;
		}

		public bool IsSuite { get; }
	}

	/// <summary>Names the component a licence is for and the products whose licence also covers it.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		protected UltraLicenseBaseAttribute(string componentName)
		{
			this.ComponentName = componentName;
		}

		public string ComponentName { get; }

		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}
}
