// Working replacement for the studio framework's projectile and input managers
// (com.aquiris.com.aquiris.manager.ProjectileManager, com.aquiris.manager.InputLogManager and
// InputComboManager), written from this project's callers. src/FrameworkManager.cs steps them each
// frame, but src/ registers nothing with any of them, so each is a bare static step with nothing to do.

namespace com.aquiris.com.aquiris.manager
{
	public static class ProjectileManager
	{
		public static void FixedUpdate()
		{
		}
	}
}

namespace com.aquiris.manager
{
	public static class InputLogManager
	{
		public static void Update()
		{
		}
	}

	public static class InputComboManager
	{
		public static void Update()
		{
		}
	}
}
