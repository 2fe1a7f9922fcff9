// Stand-in for the host program's GUI foundation (collection helpers), written from the component's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>
    /// A collection of view models that mirrors a source of models: <see cref="Update"/> adds view
    /// models for new models and removes those whose model is gone.
    /// </summary>
    public class UpdateableObservableCollection<TViewModel, TModel> : ObservableCollection<TViewModel>
    {
        private readonly Func<IEnumerable<TModel>> source;
        private readonly Func<TModel, TViewModel> create;
        private readonly Func<TViewModel, TModel> getModel;

        public UpdateableObservableCollection(Func<IEnumerable<TModel>> source, Func<TModel, TViewModel> create, Func<TViewModel, TModel> getModel)
        {
            this.source = source;
            this.create = create;
            this.getModel = getModel;
        }

        /// <summary>Sorts the items by their text after each update.</summary>
        public bool SortOnUpdate { get; set; }

        /// <summary>Brings the collection in line with the source; returns the added view models.</summary>
        public IEnumerable<TViewModel> Update()
        {
            List<TModel> models = (source() ?? Enumerable.Empty<TModel>()).ToList();

            foreach (TViewModel item in this.Where(item => !models.Contains(getModel(item))).ToList())
            {
                Remove(item);
            }

            var added = new List<TViewModel>();
            for (int i = 0; i < models.Count; i++)
            {
                TModel model = models[i];
                TViewModel existing = this.FirstOrDefault(item => Equals(getModel(item), model));
                if (existing == null)
                {
                    existing = create(model);
                    added.Add(existing);
                    Insert(Math.Min(i, Count), existing);
                }
                else if (!SortOnUpdate)
                {
                    int index = IndexOf(existing);
                    if (index != i && i < Count)
                    {
                        Move(index, i);
                    }
                }
            }

            if (SortOnUpdate)
            {
                List<TViewModel> sorted = this.OrderBy(item => item?.ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
                for (int i = 0; i < sorted.Count; i++)
                {
                    int index = IndexOf(sorted[i]);
                    if (index != i)
                    {
                        Move(index, i);
                    }
                }
            }

            return added;
        }
    }

    /// <summary>
    /// Keeps a selection valid across a change of a collection: when disposed, an item of the
    /// former selection that is gone is replaced by its neighbour.
    /// </summary>
    public sealed class SelectionMonitor<T> : IDisposable
    {
        private readonly IList<T> collection;
        private readonly List<T> selection;
        private readonly List<int> indexes;
        private readonly Action<T> select;

        public SelectionMonitor(IList<T> collection, IEnumerable<T> selection, Action<T> select)
        {
            this.collection = collection;
            this.selection = (selection ?? Enumerable.Empty<T>()).ToList();
            indexes = this.selection.Select(item => collection.IndexOf(item)).ToList();
            this.select = select;
        }

        public void Dispose()
        {
            if (selection.Count == 0 || selection.Any(item => collection.Contains(item)))
            {
                return;
            }

            int index = indexes.Where(i => i >= 0).DefaultIfEmpty(0).Min();
            select(collection.Count == 0 ? default : collection[Math.Min(index, collection.Count - 1)]);
        }
    }
}
