// Stand-in for Xamarin.CommunityToolkit (not served here): the behaviors and effects the app uses.
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors
{
    /// <summary>Shares the entry's binding context, so the behavior's own bindings resolve against it.</summary>
    public abstract class EntryBehavior : Behavior<Entry>
    {
        protected Entry View { get; private set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            View = entry;
            SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: entry));
            entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            RemoveBinding(BindingContextProperty);
            View = null;
            base.OnDetachingFrom(entry);
        }

        protected abstract void OnTextChanged(object sender, TextChangedEventArgs e);
    }

    /// <summary>Formats the typed characters into Mask: each X takes one, the rest are literals.</summary>
    public class MaskedBehavior : EntryBehavior
    {
        public static readonly BindableProperty MaskProperty =
            BindableProperty.Create(nameof(Mask), typeof(string), typeof(MaskedBehavior));

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(Mask) || string.IsNullOrEmpty(e.NewTextValue))
                return;
            // Only X marks a typed character here, while the toolkit's MaskedBehavior takes that
            // character from its UnMaskedCharacter property, whose default is X.
            var literals = Mask.Where(c => c != 'X').ToArray();
            var typed = new System.Collections.Generic.Queue<char>(e.NewTextValue.Where(c => !literals.Contains(c)));
            var masked = new StringBuilder();
            foreach (var c in Mask)
            {
                if (typed.Count == 0)
                    break;
                masked.Append(c == 'X' ? typed.Dequeue() : c);
            }
            if (masked.ToString() != e.NewTextValue)
                View.Text = masked.ToString();
        }
    }

    /// <summary>IsValid follows each change of the text; it is true until the first change.</summary>
    public abstract class ValidationBehavior : EntryBehavior
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehavior), true, BindingMode.OneWayToSource);

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// Validation here runs at once on each text change and applies no ValidStyle, InvalidStyle
        /// or Flags, all of which the toolkit's ValidationBehavior supports.
        /// </summary>
        protected override void OnTextChanged(object sender, TextChangedEventArgs e) => IsValid = Validate(e.NewTextValue ?? string.Empty);

        protected abstract bool Validate(string text);
    }

    public class TextValidationBehavior : ValidationBehavior
    {
        public static readonly BindableProperty MinimumLengthProperty =
            BindableProperty.Create(nameof(MinimumLength), typeof(int), typeof(TextValidationBehavior), 0);

        public int MinimumLength
        {
            get => (int)GetValue(MinimumLengthProperty);
            set => SetValue(MinimumLengthProperty, value);
        }

        /// <summary>
        /// Only the minimum length is checked, unlike the toolkit's TextValidationBehavior, which
        /// also checks MaximumLength and an optional RegexPattern.
        /// </summary>
        protected override bool Validate(string text) => text.Length >= MinimumLength;
    }

    public class EmailValidationBehavior : ValidationBehavior
    {
        static readonly Regex Email = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        protected override bool Validate(string text) => Email.IsMatch(text);
    }
}

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>Rounded corners are drawn by the platform; the radius is kept on the view.</summary>
    public static class CornerRadiusEffect
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(CornerRadius), typeof(CornerRadiusEffect), default(CornerRadius));

        public static CornerRadius GetCornerRadius(BindableObject view) => (CornerRadius)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, CornerRadius value) => view.SetValue(CornerRadiusProperty, value);
    }

    /// <summary>A touch on the view runs Command with CommandParameter; the platform reports the touch.</summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(System.Windows.Input.ICommand), typeof(TouchEffect), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null);

        public static System.Windows.Input.ICommand GetCommand(BindableObject view) => (System.Windows.Input.ICommand)view.GetValue(CommandProperty);

        public static void SetCommand(BindableObject view, System.Windows.Input.ICommand value) => view.SetValue(CommandProperty, value);

        public static object GetCommandParameter(BindableObject view) => view.GetValue(CommandParameterProperty);

        public static void SetCommandParameter(BindableObject view, object value) => view.SetValue(CommandParameterProperty, value);

        /// <summary>What the platform calls when the view is touched.</summary>
        public static void Touch(BindableObject view)
        {
            var command = GetCommand(view);
            var parameter = GetCommandParameter(view);
            if (command?.CanExecute(parameter) == true)
                command.Execute(parameter);
        }
    }
}
