// Stand-in for the SmartLocalization asset: the level managers import its namespace and call nothing in it.
// A namespace shows in another assembly only through a type, hence the one empty class.
namespace SmartLocalization {

	class Placeholder {
	}
}
