// Working replacement for the parts of the studio framework that src/ imports but calls nothing from
// (com.aquiris.gui.events, com.aquiris.audio.audiomanager, com.aquiris.poolers): each
// namespace holds only an empty internal class so that the using directives compile.

namespace com.aquiris.gui.events
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace com.aquiris.audio.audiomanager
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace com.aquiris.poolers
{
	internal static class NamespacePlaceholder
	{
	}
}
