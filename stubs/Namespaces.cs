// Plain stand-ins for the namespaces P31 and xmas2011, which src/HeroAttack.cs and src/HeroLand.cs
// import and use nothing from.
namespace P31
{
	internal class Placeholder
	{
	}
}

namespace xmas2011
{
	internal class Placeholder
	{
	}
}
