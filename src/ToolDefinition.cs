/*
 * Holds what a tool provider reports about one kind of tool: its Guid, a display name, a base for
 * naming new instances and a custom flag. Requests to create an instance go back to that provider.
 * The explicit IToolDefinition members forward to the internal properties, so both views of a
 * definition always agree.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Container class for information on tools defined by registered tool providers.
	/// </summary>
	internal class ToolDefinition : IToolDefinition
	{
		#region Vars

		private System.Guid toolID;
		private bool isCustom;
		private IToolProvider toolProvider;
		/// <summary>
		/// The only constructor assigns both strings, so these initial empty values are always
		/// replaced, with null if null was passed in.
		/// </summary>
		private string customizerDisplayName = string.Empty;
		private string instanceNameBase = string.Empty;

		#endregion Vars

		#region CTor

		internal ToolDefinition(IToolProvider toolProvider, System.Guid toolID, string customizerDisplayName, string instanceNameBase, bool isCustom)
		{
			this.toolProvider = toolProvider;
			this.toolID = toolID;			
			this.customizerDisplayName = customizerDisplayName;
			this.instanceNameBase = instanceNameBase;
			this.isCustom = isCustom;
		}

		#endregion CTor

		#region Methods

		/// <summary>
		/// Shows the customizer display name, so a list that displays definitions directly shows
		/// that name.
		/// </summary>
		public override string ToString()
		{
			return this.customizerDisplayName;
		}

		#endregion Methods

		#region Properties

		internal string InstanceNameBase
		{
			get { return this.instanceNameBase; }
		}

		internal bool IsCustom
		{
			get { return this.isCustom; }
		}

		internal System.Guid ToolID
		{
			get { return this.toolID; }
		}

		internal IToolProvider ToolProvider
		{
			get { return this.toolProvider; }
		}
		#endregion Properties

		#region IToolDefinition Members

		/// <summary>
		/// With no key given, InstanceNameBase is used as the key, so this equals
		/// CreateToolInstance(InstanceNameBase).
		/// </summary>
		IToolBaseDesignerInfo IToolDefinition.CreateToolInstance()
		{
			return ((IToolDefinition)this).CreateToolInstance(this.InstanceNameBase);
		}

		IToolBaseDesignerInfo IToolDefinition.CreateToolInstance(string key)
		{
			// Creation is left entirely to the stored provider, which receives this definition's
			// ToolID together with the key.
			return this.ToolProvider.CreateToolInstance(this.ToolID, key);
		}

		string IToolDefinition.InstanceNameBase
		{
			get { return this.InstanceNameBase; }
		}

		bool IToolDefinition.IsCustom
		{
			get { return this.IsCustom; }
		}
		
		Guid IToolDefinition.ToolID
		{
			get { return this.ToolID; }
		}

		#endregion
	}
}
