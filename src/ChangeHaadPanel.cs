	/// <summary>
	/// A class whose only member is a private Show method with an empty body.
	/// </summary>
	public class ChangeHaadPanel
	{
		
		#region private methods
		private void Show()
		{
		}
		#endregion	
	}
