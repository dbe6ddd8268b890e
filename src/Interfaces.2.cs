namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Marks a component as a toolbars manager.
	/// </summary>
	public interface IToolbarsManager
	{
	}

	/// <summary>
	/// The designer's view of a button tool (see IUltraToolbarsManagerDesignerInfo.CreateNewButtonTool).
	/// </summary>
	internal interface IButtonToolDesignerInfo : IToolBaseDesignerInfo
	{
	}

	/// <summary>
	/// The designer's view of the place holder tool that stands where a new tool is inserted.
	/// </summary>
	internal interface INewToolPlaceHolderToolDesignerInfo : IToolBaseDesignerInfo
	{
	}

	/// <summary>
	/// The designer's view of a menu agent; callers cast it back to the agent class they need.
	/// </summary>
	internal interface IMenuAgentBaseDesignerInfo
	{
	}
}
