using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет собой базовый класс для ViewModel: хранит значения свойств по их имени и сообщает об их изменении.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region Private Fields

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Возвращает значение свойства с именем вызывающего члена или значение по умолчанию, если оно ещё не задано.
        /// </summary>
        protected T Get<T>([CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        /// <summary>
        /// Задаёт значение свойства с именем вызывающего члена; PropertyChanged возникает только при изменении значения.
        /// </summary>
        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(Get<T>(name), value))
                return;
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
