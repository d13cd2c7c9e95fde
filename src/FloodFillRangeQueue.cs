/*
 * A growable FIFO queue of FloodFill ranges stored in one array. Enqueue writes at head+size and
 * Dequeue moves head forward. When the write position reaches the end, the live items are copied
 * to the front of an array twice as large.
 */
using System;

public class FloodFillRangeQueue
{
    private FloodFill.FloodFillRange[] array;
    private int size;
    private int head;

    public FloodFillRangeQueue()
        : this(10000)
    {
    }

    public FloodFillRangeQueue(int initialSize)
    {
        this.array = new FloodFill.FloodFillRange[initialSize];
        this.head = 0;
        this.size = 0;
    }

    public int Count
    {
        get
        {
            return this.size;
        }
    }

    public FloodFill.FloodFillRange First
    {
        get
        {
            // This reads the slot at head even when the queue is empty, so it is only meaningful
            // when Count is above zero.
            return this.array[this.head];
        }
    }

    public void Enqueue(FloodFill.FloodFillRange r)
    {
        // The array grows only when the tail reaches the end, even if dequeued slots sit free
        // before head; copying from head packs the live items back at index 0.
        if (this.size + this.head == this.array.Length)
        {
            FloodFill.FloodFillRange[] destinationArray = new FloodFill.FloodFillRange[2 * this.array.Length];
            Array.Copy(this.array, this.head, destinationArray, 0, this.size);
            this.array = destinationArray;
            this.head = 0;
        }
        this.array[this.head + this.size++] = r;
    }

    public FloodFill.FloodFillRange Dequeue()
    {
        // On an empty queue, the method returns a default range (0, 0, 0) instead of throwing, so
        // callers should check Count first.
        FloodFill.FloodFillRange floodFillRange = new FloodFill.FloodFillRange();
        if (this.size > 0)
        {
            floodFillRange = this.array[this.head];
            this.array[this.head] = new FloodFill.FloodFillRange();
            ++this.head;
            --this.size;
        }
        return floodFillRange;
    }
}
