/*
 * Min-heap kept in a list, where a parent at index i has children at 2i+1 and 2i+2, and index 0
 * holds the smallest item. Enqueue appends an item and sifts it up. Dequeue moves the last item to
 * the root and sifts it down. Peek reads the root without removing it.
 */
using System.Collections.Generic;
using System;

public class PriorityQueue<T> where T : IComparable<T>
{
    private List<T> _data;
 
    public PriorityQueue()
    {
        this._data = new List<T>();
    }
 
    public int Count
    {
        get{ return _data.Count;}
    }
 
    // Implementation of a min heap
    public void Enqueue(T item)
    {
        _data.Add(item);
 
        int ci = _data.Count - 1; // child index; start at end
        while (ci > 0)
        {
            int pi = (ci - 1) / 2; // parent index
            // Stopping on equality means equal items keep no fixed order among themselves.
            if (_data[ci].CompareTo(_data[pi]) >= 0)
                break; // child item is larger than (or equal) parent so we're done
            T tmp = _data[ci]; _data[ci] = _data[pi]; _data[pi] = tmp;
            ci = pi;
        }
    }
 
    public T Dequeue()
    {
        // assumes pq is not empty; up to calling code
        int li = _data.Count - 1; // last index (before removal)
        // On an empty queue this read throws ArgumentOutOfRangeException; Peek behaves the same.
        T frontItem = _data[0];   // fetch the front
        // With one item, index 0 is also the last, so the item is copied onto itself and removed,
        // and the loop below exits at once with li at -1.
        _data[0] = _data[li];
        _data.RemoveAt(li);
 
        --li; // last index (after removal)
        int pi = 0; // parent index. start at front of pq
        while (true)
        {
            int ci = pi * 2 + 1; // left child index of parent
            if (ci > li) break;  // no children so done
            int rc = ci + 1;     // right child
            if (rc <= li && _data[rc].CompareTo(_data[ci]) < 0) // if there is a rc (ci + 1), and it is smaller than left child, use the rc instead
                ci = rc;
            if (_data[pi].CompareTo(_data[ci]) <= 0) break; // parent is smaller than (or equal to) smallest child so done
            T tmp = _data[pi]; _data[pi] = _data[ci]; _data[ci] = tmp; // swap parent and child
            pi = ci;
        }
        return frontItem;
    }
 
    public T Peek()
    {
        return _data[0];
    }
 
    public bool Contains(T item)
    {
        // Scans the list with default equality, not by priority.
        return _data.Contains(item);
    }

    public List<T> ToList()
    {
        // Returns the backing list itself, in heap order rather than sorted order.
        return _data;
    }
}
