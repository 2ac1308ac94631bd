// Stand-in for the ExtensityMethodLibrary extension package (not here): Test04 names the namespace
// but uses nothing from it, so the namespace is all there is.
namespace ExtensityMethodLibrary
{
}
