/*
 * A WPF control that edits a dotted address string through four templated TextBox parts, one per
 * section. The IPAddress dependency property binds two-way. OnApplyTemplate looks up the parts,
 * seeds them from the current value and attaches input, text and key handlers. Typed edits go
 * through HandleTextChanged into UpdateIPAddress, which joins the four texts and writes the
 * property back. Outside changes come back through OnIPAddressChanged, which splits the string and
 * refills each box. Key handlers move focus between boxes for arrows, backspace, space and period.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melmenex.Ide.Resources.Controls
{
	/// <summary>
	/// A part missing from the template is skipped wherever it is used, but UpdateIPAddress then
	/// never writes the property.
	/// </summary>
	[TemplatePart(Name = "PART_Box0", Type = typeof(TextBox))]
	[TemplatePart(Name = "PART_Box1", Type = typeof(TextBox))]
	[TemplatePart(Name = "PART_Box2", Type = typeof(TextBox))]
	[TemplatePart(Name = "PART_Box3", Type = typeof(TextBox))]
	public class IpAddressBox : Control
	{
		public static readonly DependencyProperty IPAddressProperty;

		static IpAddressBox()
		{
			IPAddressProperty = DependencyProperty.Register(
				"IPAddress",
				typeof(string),
				typeof(IpAddressBox),
				new FrameworkPropertyMetadata("0.0.0.0", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
					OnIPAddressChanged));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IpAddressBox),
				new FrameworkPropertyMetadata(typeof(IpAddressBox)));
		}

		public string IPAddress
		{
			get => (string)GetValue(IPAddressProperty);
			set => SetValue(IPAddressProperty, value);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Null is treated as empty, and splitting "" gives one empty section, so every box
			// starts empty; "10.0.1" leaves the fourth box empty.
			string[] sections = (IPAddress ?? string.Empty).Split('.');

			// Part initialization
			for (int i = 0; i < 4; i++)
			{
				_boxes[i] = GetTemplateChild(string.Format("PART_Box{0}", i)) as TextBox;

				if (_boxes[i] == null)
					continue;

				// Initialize once from the current value, before the handlers are attached
				_boxes[i].Text = sections.Length > i && byte.TryParse(sections[i], out _) ?
					sections[i] :
					string.Empty;

				// Each lambda captures its own copy of the index rather than the loop variable.
				int index = i;
				_boxes[i].PreviewTextInput += (s, e) => HandleTextInput(index, e);
				_boxes[i].TextChanged += (s, e) => HandleTextChanged(index);
				_boxes[i].PreviewKeyDown += (s, e) => HandleKeyDown(index, e);
			}
		}

		/// <summary>
		/// Only sections that parse as a byte are shown; "10.300.x" gives "10" followed by three
		/// empty boxes. Setting Text here raises each box's TextChanged handler.
		/// </summary>
		private static void OnIPAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Block if it is not a box or the value is not a string
			if (d is IpAddressBox box == false ||
				e.NewValue is string newIP == false)
				return;

			string[] sections = newIP.Split('.');

			for (int i = 0; i < 4; i++)
			{
				if (box._boxes[i] == null)
					continue;

				if (sections.Length > i && byte.TryParse(sections[i], out _))
				{
					box._boxes[i].Text = sections[i];
				}
				else
				{
					box._boxes[i].Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Only the first composed character is checked. If the box already holds three characters
		/// and nothing is selected, the character is dropped and focus moves to the next box.
		/// </summary>
		private void HandleTextInput(int index, TextCompositionEventArgs e)
		{
			// Block if it is not numeric.
			if (e.Text.Length == 0 ||
				char.IsDigit(e.Text[0]) == false)
			{
				e.Handled = true;
				return;
			}

			if (_boxes[index].Text.Length == 3 &&
				_boxes[index].SelectionLength == 0)
			{
				e.Handled = true;
				MoveFocusTo(index + 1);
			}
		}

		private void HandleTextChanged(int index)
		{
			TextBox current = _boxes[index];

			// Normal case
			if (int.TryParse(current.Text, out int value))
			{
				// Amend logically invalid case
				if (index == 0 && (value < 1 || value > 233))
				{
					// The first box accepts 1 to 233, so 0 or 250 becomes "233"; the other boxes
					// turn values above 255 into "255". Setting Text re-enters this handler with
					// the amended value.
					current.Text = "233";
				}
				else if (index > 0 && (value < 0 || value > 255))
				{
					current.Text = "255";
				}
				else if (current.Text.Length == 3 &&
					index < 3)
				{
					MoveFocusTo(index + 1);
				}

				UpdateIPAddress();
			}
			// If it is empty
			else if (current.Text.Length == 0)
			{
				UpdateIPAddress();
			}
			// It means incorrect case
			else if (current.Text.Length > 0)
			{
				// Stops recursion when the stripped text written below still fails int parsing,
				// such as a digit run too long for an int.
				if (current.Tag is true)
					return;

				int original = current.CaretIndex;

				var characters =
					from c in current.Text
					where char.IsDigit(c)
					select c;

				string newText = new string(characters.ToArray());

				if (current.Text != newText)
				{
					current.Tag = true;

					current.Text = newText;
					// Places the caret one left of where it was, capped at the new length; a caret
					// at 3 in "1a2" ends at 2 in "12".
					current.CaretIndex = System.Math.Min(original - 1, current.Text.Length);

					current.Tag = false;
				}
			}
		}

		private void HandleKeyDown(int index, KeyEventArgs e)
		{
			switch (e.Key)
			{
				// If it is non-last case, move focus to forward block if caret is at end
				case Key.Right:
					if (_boxes[index].CaretIndex == _boxes[index].Text.Length &&
						index < 3)
					{
						MoveFocusTo(index + 1);
						e.Handled = true;
					}
					break;

				// If it is non-first case, move focus to back block if caret is at start
				case Key.Left:
					if (_boxes[index].CaretIndex == 0 &&
						index > 0)
					{
						MoveFocusTo(index - 1, true);
						e.Handled = true;
					}
					break;

				// Go back to previous.
				case Key.Back:
					{
						// With no selection and the caret at the start of a box after the first,
						// focus moves to the end of the previous box and its last character is
						// deleted.
						if (_boxes[index].CaretIndex == 0 &&
							_boxes[index].SelectionLength == 0 &&
							index > 0)
						{
							MoveFocusTo(index - 1, true);
							SimulateBackspace(_boxes[index - 1]);
							e.Handled = true;
						}
						break;
					}


				// Go forward.
				case Key.Space:
				case Key.Decimal:
				case Key.OemPeriod:
					// Space and period act as separators: focus jumps to the next box and its text
					// is selected so typing replaces it.
					if (index < 3)
					{
						MoveFocusTo(index + 1);
						_boxes[index + 1].SelectAll();
						e.Handled = true;
					}
					break;

				default:
					return;
			}
		}

		/// <summary>
		/// Removes the selection if there is one, otherwise the character before the caret, and
		/// leaves the caret where the text was removed.
		/// </summary>
		private void SimulateBackspace(TextBox textBox)
		{
			if (textBox == null ||
				textBox.Text.Length == 0)
				return;

			int position = textBox.CaretIndex;

			if (textBox.SelectionLength > 0)
			{
				int start = textBox.SelectionStart;
				textBox.Text = textBox.Text.Remove(start, textBox.SelectionLength);
				textBox.CaretIndex = start;
			}
			else if (position > 0)
			{
				textBox.Text = textBox.Text.Remove(position - 1, 1);
				textBox.CaretIndex = position - 1;
			}
		}

		/// <summary>
		/// Out-of-range indexes and missing parts are ignored; toEnd puts the caret after the text,
		/// otherwise at the start.
		/// </summary>
		private void MoveFocusTo(int index, bool toEnd = false)
		{
			if (index >= 0 &&
				index < 4 &&
				_boxes[index] != null)
			{
				_boxes[index].Focus();
				_boxes[index].CaretIndex = toEnd ?
					_boxes[index].Text.Length :
					0;
			}
		}

		private void UpdateIPAddress()
		{
			if (_boxes.Any(b => b == null))
				return;

			// Empty boxes give empty sections, so the result can be "192.168..1".
			string newIP = string.Join(".", _boxes.Select(b => string.IsNullOrEmpty(b.Text) ? string.Empty : b.Text));

			// SetCurrentValue changes the value without replacing an existing binding with a local
			// value.
			if (string.Equals(IPAddress, newIP, System.StringComparison.Ordinal) == false)
				SetCurrentValue(IPAddressProperty, newIP);
		}

		/// <summary>
		/// Index 0 to 3 matches PART_Box0 to PART_Box3. Entries stay null until the template is
		/// applied or when a part is missing.
		/// </summary>
		private readonly TextBox[] _boxes = new TextBox[4];
	}
}
