/*
 * Base cell view models hold selection state, display text and an attached data object. Calling
 * EnableMainInteraction turns on a command that flips IsSelected on selectable cells. Cleanup
 * resets everything so a cell can be reused. The generic subclass gives a typed view of Data and a
 * typed SetDataAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Base.ViewModels
{
    public abstract class CellViewModelBase : ObservableObject, ICellViewModel
    {
        private bool _isEnabled;
        private bool _isSelectable;
        private bool _isSelected;
        private string _text;

        public object Data { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value);
        }
        public bool IsSelectable
        {
            get => _isSelectable;
            set => Set(ref _isSelectable, value);
        }

        public string Text
        {
            get => _text;
            protected set => Set(ref _text, value);
        }

        public IErrorHandler ErrorHandler { get; protected set; }
        public IAsyncCommand<CellViewModelBase> MainInteractionAsyncCommand { get; private set; }

        protected CellViewModelBase() { }

        /// <summary>
        /// Call this method only when the cell is selectable
        /// </summary>
        /// <param name="errorHandler"></param>
        public void EnableMainInteraction(IErrorHandler errorHandler)
        {
            ErrorHandler = errorHandler;
            IsEnabled = true;
            MainInteractionAsyncCommand = Command<CellViewModelBase>.Async(ExecuteMainInteractionAsync,
                                                                           DefaultCellCanExecuteAsync<CellViewModelBase>,
                                                                           ErrorHandler);
        }
        
        /// <summary>
        /// Uses a command supplied by the caller in place of the default toggle.
        /// </summary>
        public void EnableMainInteraction(IAsyncCommand<CellViewModelBase> asyncCommand, IErrorHandler errorHandler)
        {
            ErrorHandler = errorHandler;
            IsEnabled = true;
            MainInteractionAsyncCommand = asyncCommand;
        }

        protected virtual Task SetDataAsync(object data, CancellationToken cancellationToken)
        {
            Data = data;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Toggles only when IsSelectable is true; otherwise the interaction does nothing.
        /// </summary>
        protected virtual Task ExecuteMainInteractionAsync(CellViewModelBase cellViewModel)
        {
            if (IsSelectable)
            {
                IsSelected = !IsSelected;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The parameter is ignored; a subclass can override the parameterless overload to change
        /// both.
        /// </summary>
        public virtual Task<bool> DefaultCellCanExecuteAsync<T>(T parameter) where T : class
        {
            return DefaultCellCanExecuteAsync();
        }

        public virtual Task<bool> DefaultCellCanExecuteAsync()
        {
            return Task.FromResult(IsEnabled);
        }

        /// <summary>
        /// Sets all autoproperties to its default
        /// </summary>
        public virtual void Cleanup()
        {
            ErrorHandler = null;
            _isEnabled = false;
            _isSelectable = false;
            _isSelected = false;
            _text = string.Empty;
            MainInteractionAsyncCommand = null;
            Data = null;
        }
    }

    public abstract class CellViewModelBase<T> : CellViewModelBase
    {
        public new T Data
        {
            // Returns default when the stored object is null or of another type, rather than
            // throwing.
            get => (base.Data is T data) ? data : default;
        }

        /// <summary>
        /// Boxes a T into the base object Data through the protected base method.
        /// </summary>
        public virtual Task SetDataAsync(T data, CancellationToken cancellationToken)
        {
            return base.SetDataAsync(data, cancellationToken);
        }
    }

}
