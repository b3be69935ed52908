/// <summary>
/// Collects handlers into one multicast delegate; Dispatch calls them in the order they were added
/// and does nothing when there are none.
/// </summary>
public class EventDispatcher<TEvent>
{

	public BasicHandler listeners;

	public EventDispatcher ()
	{
	}

	public void AddListener(BasicHandler p_handler)
	{
		listeners += p_handler;
	}


	public void	Dispatch(TEvent ev, params object[] args)
	{
		if(listeners != null) 
			listeners(ev, args);
	}

	public delegate void BasicHandler(TEvent ev, params object[] args);
}
