using System.Collections.Generic;

// First-in first-out queue of requests that wait until their owner is free to run the next one.
public class RequestQueue
{
	private Queue<IRequestCommand> m_queue = new Queue<IRequestCommand>();

	public void addRequest(IRequestCommand request)
	{
		m_queue.Enqueue(request);
	}

	// Runs the oldest waiting request; nothing when none waits.
	public void doNextRequest()
	{
		if (m_queue.Count > 0)
		{
			m_queue.Dequeue().exec();
		}
	}

	public int requestCount()
	{
		return m_queue.Count;
	}

	public bool isEmpty()
	{
		return m_queue.Count == 0;
	}
}
