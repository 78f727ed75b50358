namespace NucleusEnumerators
{
	/// <summary>
	/// Object ids of the product; a template kept for an object has it as its MODULE_ID.
	/// </summary>
	public enum Nucleus_Objects
	{
		Nucleus_ORDER_DOC = 201
	}
}
