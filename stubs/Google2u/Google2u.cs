// Stand-in for Google2u: the marker interfaces that the generated tables and rows implement.
namespace Google2u
{
	public interface IGoogle2uRow { }
	public interface IGoogle2uDB { }
}
