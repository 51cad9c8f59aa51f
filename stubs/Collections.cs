// Stand-in for the framework's collection helpers (Commons.Reactive.EList, Commons.Foundation.TList and
// KeyEqualityComparer, Mercury.Framework's LINQ extensions): the members the business layer calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Commons.Reactive;

namespace Commons.Reactive
{
    /// <summary>The storage that all typed views of one list share, with the views that show it.</summary>
    internal sealed class EListCore
    {
        public EListCore(IList items) { Items = items; }
        public IList Items { get; }
        public List<IEListView> Views { get; } = new List<IEListView>();
    }

    internal interface IEListView
    {
        void Relay(ListChangedEventArgs e);
        bool Watches(object item);
    }

    /// <summary>A typed IList over an untyped one, so views of several element types share one list.</summary>
    internal sealed class TypedListAdapter<T> : IList<T>
    {
        private readonly IList items;
        public TypedListAdapter(IList items) { this.items = items; }
        public T this[int index] { get => (T)items[index]; set => items[index] = value; }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) { for (int i = 0; i < items.Count; i++) array[arrayIndex + i] = (T)items[i]; }
        public IEnumerator<T> GetEnumerator() { for (int i = 0; i < items.Count; i++) yield return (T)items[i]; }
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) { int i = items.IndexOf(item); if (i < 0) return false; items.RemoveAt(i); return true; }
        public void RemoveAt(int index) => items.RemoveAt(index);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Observable list. Typed views made with Cast/OfType/ToEList(true) share one underlying list and each
    /// raises ListChanged for a change made through any of them; item changes are raised once, by the
    /// first view that watches the item (a view watches the items it was made with and those added through it).
    /// </summary>
    public class EList<T> : BindingList<T>, IEListView
    {
        private readonly EListCore core;
        private readonly HashSet<object> watched = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public EList() : this(new EListCore(new List<T>())) { }

        public EList(bool isPersistent) : this() { }

        internal EList(EListCore core) : base(new TypedListAdapter<T>(core.Items))
        {
            this.core = core;
            core.Views.Add(this);
            foreach (var item in core.Items)
                watched.Add(item);
        }

        protected override void InsertItem(int index, T item) { watched.Add(item); base.InsertItem(index, item); }

        protected override void SetItem(int index, T item) { watched.Add(item); base.SetItem(index, item); }

        internal static EList<T> Over(IList items) => new EList<T>(new EListCore(items));

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged
                && core.Views.First(view => view.Watches(core.Items[e.NewIndex])) != this)
                return;
            base.OnListChanged(e);
            foreach (var view in core.Views.ToArray())
                if (view != this)
                    view.Relay(e);
        }

        void IEListView.Relay(ListChangedEventArgs e) => base.OnListChanged(e);

        bool IEListView.Watches(object item) => watched.Contains(item);

        public EList<TResult> Cast<TResult>(bool fromPersistentItems = false) => new EList<TResult>(core);

        public EList<TResult> OfType<TResult>(bool isPersistent = true) => new EList<TResult>(core);

        public bool Exists(Predicate<T> match) => this.Any(item => match(item));

        public void ForEach(Action<T> action)
        {
            foreach (var item in this.ToList())
                action(item);
        }

        public int RemoveAll(Predicate<T> match)
        {
            var removed = this.Where(item => match(item)).ToList();
            foreach (var item in removed)
                Remove(item);
            return removed.Count;
        }
    }

    public static class EListExtensions
    {
        /// <summary>With fromPersistentItems the list itself is wrapped, so edits reach it; otherwise the items are copied.</summary>
        public static EList<T> ToEList<T>(this IEnumerable<T> source, bool fromPersistentItems)
        {
            if (source is EList<T> view && fromPersistentItems)
                return view.Cast<T>();
            if (fromPersistentItems && source is IList list)
                return EList<T>.Over(list);
            return source.ToEList();
        }

        public static EList<T> ToEList<T>(this IEnumerable<T> source)
        {
            var result = new EList<T>();
            foreach (var item in source)
                result.Add(item);
            return result;
        }
    }
}

namespace Commons.Foundation
{
    public class TList<T1, T2> : List<Tuple<T1, T2>>
    {
        public void Add(T1 item1, T2 item2) => Add(Tuple.Create(item1, item2));
    }

    public static class KeyEqualityComparer<T>
    {
        public static IEqualityComparer<T> CompareBy<TKey>(Func<T, TKey> keySelector) => new ByKey<TKey>(keySelector);

        private sealed class ByKey<TKey> : IEqualityComparer<T>
        {
            private readonly Func<T, TKey> key;
            public ByKey(Func<T, TKey> key) { this.key = key; }
            public bool Equals(T x, T y) => EqualityComparer<TKey>.Default.Equals(key(x), key(y));
            public int GetHashCode(T obj) => key(obj)?.GetHashCode() ?? 0;
        }
    }
}

namespace Mercury.Framework
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source.ToList())
                action(item);
        }

        /// <summary>The first result of the query, or null.</summary>
        public static T GetResult<T>(this IQueryable<T> query) => query.FirstOrDefault();
    }
}
