namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model
{
	/// <summary>
	/// An element of the XML definitions found by its key attribute, as KeyList searches it.
	/// </summary>
	public interface IKeyElement
	{
		string key { get; set; }
	}
}
