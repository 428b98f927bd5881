using System;
using System.Collections.Generic;

public static class ArrayEx
{
    /// <summary>
    /// Get Variable safely from Target Array.
    /// Never Throw NullReference
    /// Return a new instance if out of range or Target Array is NULL
    /// </summary>
    /// <typeparam name="T">Variable class</typeparam>
    /// <param name="source">Array target</param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static T Get<T>(this T[] source, int index)
         where T : new()
    {
        if (source == null)
        {
            return new T();
        }
        if (index < 0 || index >= source.Length)
        {
            return new T();
        }
        return source[index];
    }
    /// <summary>
    /// Get Variable safely from Target Array.
    /// Never Throw NullReference
    /// Return a new instance if out of range or Target Array is NULL
    /// </summary>
    /// <typeparam name="T">Variable class</typeparam>
    /// <param name="source">Array target</param>
    /// <param name="index"></param>
    /// <param name="setNull">Store a new instance at the index first</param>
    /// <returns></returns>
    public static T Get<T>(ref T[] source, int index, bool setNull = true, bool initilize = true)
         where T : new()
    {
        // By default this overwrites the slot with a fresh instance before reading it, and grows
        // the array if needed.
        if (setNull == true)
        {
            Set(ref source, index, new T(), initilize);
        }
        return Get(source, index);
    }

    /// <summary>
    /// Grows target to index+1 and never shrinks it. Existing entries keep their positions.
    /// Example: length 3 with index 5 gives length 6, where slots 3..5 stay null unless initialize
    /// fills them.
    /// </summary>
    public static void IncreseLenght<T>(ref T[] target, int index, bool initialize = true)
        where T : new()
    {
        if (index < 0)
        { return; }
        if (target == null)
        {
            target = new T[index + 1];
        }

        // Skipped when the array was just created above, because it already has index+1 slots.
        if (index >= target.Length)
        {
            T[] newT = new T[index + 1];
            // newT is longer, so MergeArray copies the old entries into it in place.
            MergeArray<T>(ref newT, target);
            target = newT;
        }
        if (initialize == true)
        {
            Initalize<T>(ref target);
        }
    }
    /// <summary>
    /// Fills only null slots with new T() and keeps existing entries. A null array becomes empty.
    /// Value-type slots are never null, so they are left as they are.
    /// </summary>
    public static void Initalize<T>(ref T[] target)
        where T : new()
    {
        if (target == null)
        {
            target = new T[0];
        }
        for (int i = 0; i < target.Length; i++)
        {
            if (target[i] == null)
            {
                target[i] = new T();
            }
        }
    }
    /// <summary>
    /// A null obj is replaced by new T(), so Set never leaves the slot null.
    /// </summary>
    public static void Set<T>(ref T[] target, int index, T obj = default(T), bool initialize = true)
        where T : new()
    {
        if (index < 0)
        { return; }

        IncreseLenght<T>(ref target, index, initialize);

        if (obj == null)
        {
            obj = new T();
        }
        target[index] = obj;
    }

    /// <summary>
    /// Copy source into target. If target is shorter than source, target becomes a copy of source.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="target">Target Array</param>
    /// <param name="source">Array to Copy</param>
    public static void MergeArray<T>(ref T[] target, T[] source)
        where T : new()
    {
        // A null target becomes empty, so the length comparison below works.
        if (target == null)
        {
            target = new T[0];
        }

        if (source != null)
        {
            if (target.Length >= source.Length)
            {
                // Target entries past source.Length keep their old values.
                source.CopyTo(target, 0);
            }
            else
            {
                target = source.Clone() as T[];
            }
        }
    }

    /// <summary>
    /// Returns the index of the first element in the sequence that satisfies a condition.
    /// e.g.: FindIndex(items, x=> x.id == 0) => return Index
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="items"></param>
    /// <param name="predicate"></param>
    /// <returns></returns>
    public static int FindIndex<T>(this T[] items, Func<T, bool> predicate)
    {
        // A null array or null predicate returns -1 instead of throwing. Exceptions thrown by the
        // predicate itself propagate to the caller.
        if (items == null)
        {
            return -1;
        }
        if (predicate == null)
        {
            return -1;
        }
        // Starts at -1 so that the first element checked gets index 0.
        int index = -1;
        if (items.Length > 0)
        {
            foreach (var item in items)
            {
                index++;
                if (predicate(item))
                {
                    return index;
                }
            }
        }
        return -1;
    }
}
