using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A generic List of <see cref="IDisposable"/> items.
/// </summary>
// ReSharper disable once CheckNamespace
internal class DisposableList<T> : List<T> where T : IDisposable
{
    #region Constructors

    public DisposableList(IEnumerable<T> collection )
        : this(collection, false)
    {}

    public DisposableList(IEnumerable<T> collection, bool destroyWhilst)
    {
        CurrentIndex = -1;
        OwnsItems = destroyWhilst;

        AddRange(collection);
    }

    #endregion Constructors

    #region Properties
    /// <summary>
    /// Gets the last selected index.
    /// </summary>
    public int CurrentIndex
    {
        get { return currentIndex; }
        private set { currentIndex = value; }
    }

    /// <summary>
    /// Indicates whether the collection destroy while the indexer is get. 
    /// The diposed item is replaced with null reference.
    /// </summary>
    public bool OwnsItems
    {
        get { return ownsItems; }
        set { ownsItems = value; }
    }

    public new T this[int index]
    {
        get
        {
            if (OwnsItems && CurrentIndex != -1 && CurrentIndex != index)
            {
                DisposeAt(CurrentIndex);
            }

            if (CurrentIndex != index)
            {
                CurrentIndex = index;
            }
            return base[index];
        }

        set { base[index] = value; }
    }
    #endregion Properties

    #region Methods
    public void DisposeAt(int index)
    {
        if (base[index] == null)
        {
            throw new Exception("the item is null");
        }

        base[index].Dispose();
        this[index] = default(T);
    }

    public void DisposeAll()
    {
        foreach (var item in this)
        {
            if (item == null)
            {
                continue;
            }
            item.Dispose();
        }

        Clear();
        CurrentIndex = -1;
    }
    #endregion Methods

    #region Fields

    private int currentIndex;
    private bool ownsItems;

    #endregion Fields
}
