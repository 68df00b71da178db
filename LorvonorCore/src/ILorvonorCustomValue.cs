/*
 * Read-only named value with an id, a group and a label, held as an object.
 */
namespace LorvonorCore
{
	public interface ILorvonorCustomValue
	{
		string Id { get; }
		string Group { get; }
		string Label { get; }
		object Value { get; }
	}
}
