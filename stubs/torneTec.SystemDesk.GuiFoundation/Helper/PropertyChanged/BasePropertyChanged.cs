// Stand-in for the host program's GUI foundation (property change notification), written from the component's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.ValidationErrors;

namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    /// <summary>
    /// Base of the objects that report property changes and validation errors per property.
    /// </summary>
    public abstract class BasePropertyChanged : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<ValidationError>> errors = new Dictionary<string, List<ValidationError>>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => errors.Count > 0;

        public IEnumerable GetErrors(string propertyName)
        {
            return propertyName != null && errors.TryGetValue(propertyName, out List<ValidationError> list)
                ? list.Select(error => error.Message).ToList()
                : new List<string>();
        }

        /// <summary>Records an error for the property.</summary>
        protected void AddError(string propertyName, string message, Severity severity)
        {
            if (!errors.TryGetValue(propertyName, out List<ValidationError> list))
            {
                list = new List<ValidationError>();
                errors[propertyName] = list;
            }

            list.Add(new ValidationError(message, severity));
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>Removes the errors of the property.</summary>
        protected void DeleteError(string propertyName)
        {
            if (errors.Remove(propertyName))
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }

            OnPropertyChanged((body as MemberExpression)?.Member.Name);
        }
    }

    /// <summary>
    /// A fixed one-to-one map that can be read in both directions.
    /// </summary>
    public class ReadOnlyMap<TFirst, TSecond>
    {
        private readonly Dictionary<TFirst, TSecond> forward = new Dictionary<TFirst, TSecond>();
        private readonly Dictionary<TSecond, TFirst> backward = new Dictionary<TSecond, TFirst>();

        public ReadOnlyMap(IEnumerable<(TFirst, TSecond)> pairs)
        {
            foreach ((TFirst first, TSecond second) in pairs)
            {
                forward.Add(first, second);
                backward.Add(second, first);
            }
        }

        public TSecond this[TFirst key] => forward[key];

        public TFirst this[TSecond key] => backward[key];
    }
}
