// Stand-in for Boo.Lang, which no registry serves: the scripts name the namespace and use nothing of it.
namespace Boo.Lang { }
