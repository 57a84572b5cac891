using System;

/// <summary>
/// A store item that is bought once. Nothing here buys: the store calls OnPurchaseCompleted.
/// </summary>
public class cSimpleStoreItem
{
	public enum EventType
	{
		NEWLY_GAINED
	}

	public bool Owned { get; private set; }

	Action<EventType> m_Listeners = delegate { };

	public void Subscribe(Action<EventType> listener)
	{
		m_Listeners += listener;
	}

	public void Unsubscribe(Action<EventType> listener)
	{
		m_Listeners -= listener;
	}

	public void OnPurchaseCompleted()
	{
		Owned = true;
		m_Listeners(EventType.NEWLY_GAINED);
	}
}
