namespace Shared
{
	/// <summary>
	/// The product's return codes and ids used by DocGen.
	/// </summary>
	public class Constants
	{
		public enum FunctionReturn
		{
			FAILURE = -1,
			SUCCESS = 1
		}

		public enum OperationStatus
		{
			ERROR = -1,
			SUCCESS = 1
		}

		/// <summary>
		/// NGEN_TEMPLATE_MASTER.MODULE_ID of a numbering template.
		/// </summary>
		public enum Module
		{
			DOCUMENT = 2
		}
	}
}
