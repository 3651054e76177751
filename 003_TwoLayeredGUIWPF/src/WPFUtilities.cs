using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TwoLayeredGUI.Graphics;

namespace TwoLayeredGUI.WPF
{
	/// <summary>
	/// A static class containing various untility methods for WPF-related 
	/// workflows.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", Justification="WPF in capital letters is a very common way to write that abbreviations, as opposed to Wpf.")]
	public static class WPFUtilities
	{
		#region ================================================= ATTACHED PROPERTIES
		/// <summary>
		/// An attached property that tells a <see cref="TextBox"/> to always scroll
		/// to the end when the text is changed. Useful for log display.
		/// </summary>
		public static readonly DependencyProperty AlwaysScrollToEndProperty = DependencyProperty.RegisterAttached(
			"AlwaysScrollToEnd",
			typeof(bool),
			typeof(WPFUtilities),
			new PropertyMetadata(false, AlwaysScrollToEndChanged)
			);

		/// <summary>
		/// WPF calls this only when the value actually changes. Setting true twice therefore
		/// subscribes once, and each true-to-false change removes exactly the one subscription that
		/// was added.
		/// </summary>
		private static void AlwaysScrollToEndChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}
			TextBox textBox = source as TextBox;
			if (textBox != null)
			{
				if ((bool)e.NewValue)
				{
					// Scrolls right away so text already present is shown at its end, not only
					// after the next edit.
					textBox.ScrollToEnd();
					// The handler is a static method, so the subscription holds no extra object
					// alive beyond the text box itself.
					textBox.TextChanged += AlwaysScrollToEndTextChanged;
				}
				else
				{
					// Removing a handler that was never added has no effect in .NET events.
					textBox.TextChanged -= AlwaysScrollToEndTextChanged;
				}
			}
			else
			{
				// Enforces the TextBox-only rule that the typed getter and setter rely on. Setting
				// the property from XAML on any other element fails here.
				throw new InvalidOperationException(string.Format(
					CultureInfo.InvariantCulture,
					"The AlwaysScrollToEnd attached property can only be applied to instances of type {0}; the current instance is of type {1}.",
					typeof(TextBox),
					source.GetType()
					));
			}
		}

		/// <summary>
		/// Only ever subscribed on TextBox instances. The type test merely guards against other
		/// raisers.
		/// </summary>
		private static void AlwaysScrollToEndTextChanged(object sender, TextChangedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox != null)
			{
				textBox.ScrollToEnd();
			}
		}

		/// <summary>
		/// Gets the value of the <see cref="AlwaysScrollToEndProperty"/> attached
		/// property.
		/// </summary>
		/// <param name="textBox">The text box to look at.</param>
		/// <returns>The value of the attached property.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The AlwaysScrollToEnd attached property can only be set on TextBox instances. This rule is also enforced by the dependency property itself.")]
		public static bool GetAlwaysScrollToEnd(TextBox textBox)
		{
			if (textBox == null)
			{
				throw new ArgumentNullException(nameof(textBox));
			}
			return (bool)textBox.GetValue(AlwaysScrollToEndProperty);
		}

		/// <summary>
		/// Sets the value of the <see cref="AlwaysScrollToEndProperty"/> attached
		/// property.
		/// </summary>
		/// <param name="textBox">The text box to set the value on.</param>
		/// <param name="alwaysScrollToEnd">The value to set.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="The AlwaysScrollToEnd attached property can only be set on TextBox instances. This rule is also enforced by the dependency property itself.")]
		public static void SetAlwaysScrollToEnd(TextBox textBox, bool alwaysScrollToEnd)
		{
			if (textBox == null)
			{
				throw new ArgumentNullException(nameof(textBox));
			}
			textBox.SetValue(AlwaysScrollToEndProperty, alwaysScrollToEnd);
		}
		#endregion

		#region ================================================= VISUAL/LOGICAL TREE UTILITIES
		/// <summary>
		/// Returns a flattened enumeration of all descendant logical/tree children
		/// of the provided parent element.
		/// </summary>
		/// <param name="parent">The parent element whose children's children we
		/// should enumerate.</param>
		/// <returns>The enumeration.</returns>
		public static IEnumerable<object> GetAllLogicalChildren(this DependencyObject parent)
		{
			// Because this is an iterator method, the null check does not run when the method is
			// called. It runs on the first MoveNext, so a null parent surfaces wherever the
			// sequence is first enumerated.
			if (parent == null)
			{
				throw new ArgumentNullException(nameof(parent));
			}
			// Logical children can be plain objects such as strings. They are yielded but not
			// descended into, because only a DependencyObject can have logical children of its
			// own. The order is depth-first pre-order: each child comes before its descendants.
			foreach (object child in LogicalTreeHelper.GetChildren(parent))
			{
				yield return child;
				DependencyObject depObjChild = child as DependencyObject;
				if (depObjChild != null)
				{
					// Every level of nesting adds another iterator layer. An item at depth d
					// passes through d iterators, so very deep trees cost more per item and use
					// more stack.
					foreach (object subChild in GetAllLogicalChildren(depObjChild))
					{
						yield return subChild;
					}
				}
			}
		}

		/// <summary>
		/// Returns a flattened enumeration of all descendant visual children
		/// of the provided parent element.
		/// </summary>
		/// <param name="parent">The parent element whose children's children we
		/// should enumerate.</param>
		/// <returns>The enumeration.</returns>
		public static IEnumerable<DependencyObject> GetAllVisualChildren(this DependencyObject parent)
		{
			// As with the logical walk, the null check is deferred until enumeration starts.
			if (parent == null)
			{
				throw new ArgumentNullException(nameof(parent));
			}
			// The count is read once, before any child is yielded. Children added to or removed
			// from parent while a caller is still enumerating are not reflected in this loop.
			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				yield return child;
				foreach (DependencyObject subChild in GetAllVisualChildren(child))
				{
					yield return subChild;
				}
			}
		}

		/// <summary>
		/// Returns the closest parent of the given <see cref="DependencyObject"/>
		/// that is a <see cref="Window"/>, or <c>null</c> if there is none.
		/// </summary>
		/// <param name="obj">The object to find its window.</param>
		/// <returns>The window or <c>null</c> if none could be found.</returns>
		public static Window FindWindow(this DependencyObject obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException(nameof(obj));
			}
			DependencyObject current = obj;
			while (current != null)
			{
				// The object itself counts, so calling this on a Window returns that Window.
				Window result = current as Window;
				if (result != null)
				{
					return result;
				}
				// Only the visual parent chain is followed. An element not yet in a visual tree,
				// or whose visual chain ends before a Window, yields null.
				current = VisualTreeHelper.GetParent(current);
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Returns an equivalent <see cref="AccessText"/>.
		/// </summary>
		/// <param name="text">The <see cref="AccessString"/> to convert.</param>
		/// <returns>If <paramref name="text"/> <see cref="AccessString.HasMnemonic"/>,
		/// returns an <see cref="AccessText"/> with the appropriate mnemonic indicator, else returns
		/// one with the same text.</returns>
		public static AccessText GetAccessString(this AccessString text)
		{
			if (text == null)
			{
				throw new ArgumentNullException(nameof(text));
			}
			if (text.HasMnemonic)
			{
				// In AccessText an underscore marks the next character as the mnemonic, so the
				// underscore is inserted just before MnemonicIndex. For example, "Open" with index
				// 0 becomes "_Open", and "Save As" with index 5 becomes "Save _As".
				return new AccessText() { Text = text.Text.Insert(text.MnemonicIndex, "_") };
			}
			return new AccessText() { Text = text.Text };
		}

		/// <summary>
		/// Applies the same font settings as encapsulated in a <see cref="Font"/>
		/// to a <see cref="Control"/>'s font settings.
		/// </summary>
		/// <param name="font">The font we want to use.</param>
		/// <param name="target">The WPF control to set the settings on.</param>
		public static void ApplyFont(this Font font, Control target)
		{
			if (font == null)
			{
				throw new ArgumentNullException(nameof(font));
			}
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}

			// WPF treats a comma-separated family string as a fallback list and tries each name in
			// turn. For example, "Arial" with SansSerif becomes "Arial,Global Sans Serif". A null
			// name gives ",Global Serif", which leaves only the composite font.
			string fontFamilyString = font.Name ?? "";
            switch (font.FontType)
            {
                case GenericFont.SansSerif:
                    fontFamilyString += ",Global Sans Serif";
                    break;

                case GenericFont.Serif:
                    fontFamilyString += ",Global Serif";
                    break;

                case GenericFont.Monospace:
                    fontFamilyString += ",Global Monospace";
                    break;

                // Any GenericFont value not listed above falls back to the WPF user-interface
                // composite font rather than throwing.
                default:
                    fontFamilyString += ",Global User Interface";
                    break;
            }
            target.FontFamily = new FontFamily(fontFamilyString);
			// Size is passed through without scaling. WPF reads FontSize in device-independent
			// units of 1/96 inch.
			target.FontSize = font.Size;
            // Only Bold and Normal can come out of this mapping; other WPF weights are never
            // produced.
            target.FontWeight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
			target.FontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
		}

		/// <summary>
		/// Converts a <see cref="DefaultButtonKind"/> to the corresponding
		/// <see cref="MessageBoxResult"/> value.
		/// </summary>
		/// <param name="kind">The kind to convert.</param>
		/// <returns>The equivalent value if <paramref name="kind"/> is one of
		/// <see cref="DefaultButtonKind.Cancel"/>, 
		/// <see cref="DefaultButtonKind.No"/>,
		/// <see cref="DefaultButtonKind.Ok"/>,
		/// or <see cref="DefaultButtonKind.Yes"/>, else throws
		/// <see cref="ArgumentOutOfRangeException"/>.</returns>
		public static MessageBoxResult ButtonKindToMessageBoxResult(DefaultButtonKind kind)
		{
			// This method and MessageBoxResultToButtonKind are inverses over the four shared
			// values. Adding a kind to one needs the matching case in the other.
			switch (kind)
			{
				case DefaultButtonKind.Ok:
					return MessageBoxResult.OK;

				case DefaultButtonKind.Cancel:
					return MessageBoxResult.Cancel;

				case DefaultButtonKind.Yes:
					return MessageBoxResult.Yes;

				case DefaultButtonKind.No:
					return MessageBoxResult.No;

				default:
					throw new ArgumentOutOfRangeException(nameof(kind));
			}
		}

		/// <summary>
		/// Converts a <see cref="MessageBoxResult"/> which encapsulates a
		/// default button to the corresponding <see cref="DefaultButtonKind"/>
		/// value.
		/// </summary>
		/// <param name="result">The result to convert.</param>
		/// <returns>The equivalent value if <paramref name="result"/> is one of
		/// <see cref="MessageBoxResult.Cancel"/>, 
		/// <see cref="MessageBoxResult.No"/>,
		/// <see cref="MessageBoxResult.OK"/>,
		/// or <see cref="MessageBoxResult.Yes"/>, else throws
		/// <see cref="ArgumentOutOfRangeException"/>.</returns>
		public static DefaultButtonKind MessageBoxResultToButtonKind(MessageBoxResult result)
		{
			switch (result)
			{
				case MessageBoxResult.OK:
					return DefaultButtonKind.Ok;

				case MessageBoxResult.Cancel:
					return DefaultButtonKind.Cancel;

				case MessageBoxResult.Yes:
					return DefaultButtonKind.Yes;

				case MessageBoxResult.No:
					return DefaultButtonKind.No;

				default:
					throw new ArgumentOutOfRangeException(nameof(result));
			}
		}

		/// <summary>
		/// Converts a <see cref="MessageBoxButton"/> which encapsulates a set
		/// of buttons to the corresponding enumeration of <see cref="ButtonDef"/>
		/// values.
		/// </summary>
		/// <param name="buttons">The button set to convert.</param>
		/// <returns>The equivalent enumeration if <paramref name="buttons"/>
		/// is one of <see cref="MessageBoxButton.OK"/>,
		/// <see cref="MessageBoxButton.OKCancel"/>,
		/// <see cref="MessageBoxButton.YesNo"/>, or 
		/// <see cref="MessageBoxButton.YesNoCancel"/>, else throws
		/// <see cref="ArgumentOutOfRangeException"/>.</returns>
		public static ButtonDef[] MessageBoxButtonToButtonDefs(MessageBoxButton buttons)
		{
			// A new array is built on every call, so callers may change it without affecting later
			// results. The order follows the button names in the WPF value.
			switch (buttons)
			{
				case MessageBoxButton.OK:
					return new[] { ButtonDef.OkButton };

				case MessageBoxButton.OKCancel:
					return new[] { ButtonDef.OkButton, ButtonDef.CancelButton };

				case MessageBoxButton.YesNoCancel:
					return new[] { ButtonDef.YesButton, ButtonDef.NoButton, ButtonDef.CancelButton };

				case MessageBoxButton.YesNo:
					return new[] { ButtonDef.YesButton, ButtonDef.NoButton };

				default:
					throw new ArgumentOutOfRangeException(nameof(buttons));
			}
		}

		
		/// <summary>
		/// Converts a <see cref="MessageBoxImage"/> value to a
		/// <see cref="MessageBoxSettings"/> object encapsulating similar
		/// settings.
		/// </summary>
		/// <param name="image">The value to convert.</param>
		/// <returns>The equivalent <see cref="MessageBoxSettings"/> object if
		/// <paramref name="image"/> is one of <see cref="MessageBoxImage.Asterisk"/>,
		/// <see cref="MessageBoxImage.Error"/> (same numeric value as
		/// <see cref="MessageBoxImage.Hand"/>),
		/// <see cref="MessageBoxImage.Exclamation"/>,
		/// <see cref="MessageBoxImage.Hand"/> (same numeric value as
		/// <see cref="MessageBoxImage.Error"/>),
		/// <see cref="MessageBoxImage.Information"/> (same numeric value as
		/// <see cref="MessageBoxImage.Asterisk"/>), 
		/// <see cref="MessageBoxImage.None"/>, <see cref="MessageBoxImage.Question"/>,
		/// or <see cref="MessageBoxImage.Stop"/> (same numeric value as
		/// <see cref="MessageBoxImage.Error"/>),
		/// else throws <see cref="ArgumentOutOfRangeException"/>.</returns>
		public static MessageBoxSettings MessageBoxImageToSettings(MessageBoxImage image)
		{
			// In WPF, Error and Stop share the numeric value of Hand, Information shares Asterisk,
			// and Warning shares Exclamation. These five cases therefore cover every named
			// MessageBoxImage value.
			switch (image)
			{
				case MessageBoxImage.None:
					// None builds a new settings object with an empty button array each time.
					return new MessageBoxSettings(new ButtonDef[0]);

				case MessageBoxImage.Hand:
					return MessageBoxSettings.Error;

				case MessageBoxImage.Question:
					return MessageBoxSettings.Confirmation;

				case MessageBoxImage.Exclamation:
					return MessageBoxSettings.Warning;

				case MessageBoxImage.Asterisk:
					return MessageBoxSettings.Information;
				
				default:
					throw new ArgumentOutOfRangeException(nameof(image));
			}
		}

		#region ================================================= GRID UTILITIES
		/// <summary>
		/// Add an auto-sized column to the <see cref="Grid.ColumnDefinitions"/>
		/// collection, and return it.
		/// </summary>
		/// <param name="collection">The collection we are adding to.</param>
		/// <returns>The added column.</returns>
		public static ColumnDefinition AddAutoColumn(this ICollection<ColumnDefinition> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			// new GridLength(1, Auto) equals GridLength.Auto; the 1 carries no sizing meaning.
			ColumnDefinition column = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) };
			collection.Add(column);
			return column;
		}

		/// <summary>
		/// Add a sized column to the <see cref="Grid.ColumnDefinitions"/>
		/// collection, and return it.
		/// </summary>
		/// <param name="collection">The collection we are adding to.</param>
		/// <param name="value">The value of the grid length.</param>
		/// <param name="gridUnitType">The unit type of the grid length.</param>
		/// <returns>The added column.</returns>
		public static ColumnDefinition AddColumn(this ICollection<ColumnDefinition> collection, double value, GridUnitType gridUnitType)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			// With Star, value is a relative weight; with Pixel, it is a size in
			// device-independent units.
			ColumnDefinition column = new ColumnDefinition() { Width = new GridLength(value, gridUnitType) };
			collection.Add(column);
			return column;
		}

		/// <summary>
		/// Add an auto-sized row to the <see cref="Grid.RowDefinitions"/>
		/// collection, and return it.
		/// </summary>
		/// <param name="collection">The collection we are adding to.</param>
		/// <returns>The added row.</returns>
		public static RowDefinition AddAutoRow(this ICollection<RowDefinition> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			RowDefinition row = new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) };
			collection.Add(row);
			return row;
		}

		/// <summary>
		/// Add a sized row to the <see cref="Grid.RowDefinitions"/>
		/// collection, and return it.
		/// </summary>
		/// <param name="collection">The collection we are adding to.</param>
		/// <param name="value">The value of the grid length.</param>
		/// <param name="gridUnitType">The unit type of the grid length.</param>
		/// <returns>The added row.</returns>
		public static RowDefinition AddRow(this ICollection<RowDefinition> collection, double value, GridUnitType gridUnitType)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			RowDefinition row = new RowDefinition() { Height = new GridLength(value, gridUnitType) };
			collection.Add(row);
			return row;
		}

		/// <summary>
		/// Add a <see cref="UIElement"/> as a child to the given grid
		/// at the appropriate grid cell.
		/// </summary>
		/// <param name="grid">The grid to add it to.</param>
		/// <param name="column">The zero-based index of the grid column
		/// where we want the element to be.</param>
		/// <param name="row">The zero-based index of the grid row
		/// where we want the element to be.</param>
		/// <param name="element">The element to add.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="Placing elements in grid cells only makes sense on a grid.")]
		public static void AddChild(this Grid grid, int column, int row, UIElement element)
		{
			if (grid == null)
			{
				throw new ArgumentNullException(nameof(grid));
			}
			// The attached properties go on the element itself, so placement is kept even if the
			// element is later moved to another Grid. Indices are not checked here. Grid puts an
			// element whose index lies past its definitions into the last column or row.
			Grid.SetColumn(element, column);
			Grid.SetRow(element, row);
			grid.Children.Add(element);
		}

		/// <summary>
		/// Add a <see cref="UIElement"/> as a child to the given grid
		/// at the appropriate grid cell.
		/// </summary>
		/// <param name="grid">The grid to add it to.</param>
		/// <param name="column">The zero-based index of the grid column
		/// where we want the element to be.</param>
		/// <param name="row">The zero-based index of the grid row
		/// where we want the element to be.</param>
		/// <param name="columnSpan">The number of columns that
		/// this element should span (must be greater or equal
		/// to 1).</param>
		/// <param name="rowSpan">The number of rows that
		/// this element should span (must be greater or equal
		/// to 1).</param>
		/// <param name="element">The element to add.</param>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="Placing elements in grid cells only makes sense on a grid.")]
		public static void AddChild(this Grid grid, int column, int row, int columnSpan, int rowSpan, UIElement element)
		{
			if (grid == null)
			{
				throw new ArgumentNullException(nameof(grid));
			}
			Grid.SetColumn(element, column);
			Grid.SetRow(element, row);
			// Grid's own property validation rejects spans below 1.
			Grid.SetColumnSpan(element, columnSpan);
			Grid.SetRowSpan(element, rowSpan);
			grid.Children.Add(element);
		}
		#endregion

		#region ================================================= BINDING SETTING UTILITIES
		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, DependencyObject source, DependencyProperty sourceProperty)
		{
			// The cast makes clear that the converter overload is meant, with no converter.
			return target.CreateBinding(dp, source, sourceProperty, (IValueConverter)null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="mode">The binding mode.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, DependencyObject source, DependencyProperty sourceProperty, BindingMode mode)
		{
			return target.CreateBinding(dp, source, sourceProperty, mode, null, null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, DependencyObject source, DependencyProperty sourceProperty, IValueConverter converter)
		{
			return target.CreateBinding(dp, source, sourceProperty, converter, null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <param name="converterParameter">The extra parameter
		/// to pass to the converter.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, DependencyObject source, DependencyProperty sourceProperty, IValueConverter converter, object converterParameter)
		{
			// BindingMode.Default lets the target property's metadata choose the mode.
			// TextBox.Text, for instance, binds two-way.
			return target.CreateBinding(dp, source, sourceProperty, BindingMode.Default, converter, converterParameter);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="mode">The binding mode.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <param name="converterParameter">The extra parameter
		/// to pass to the converter.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, DependencyObject source, DependencyProperty sourceProperty, BindingMode mode, IValueConverter converter, object converterParameter)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}
			if (dp == null)
			{
				throw new ArgumentNullException(nameof(dp));
			}
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}
			if (sourceProperty == null)
			{
				throw new ArgumentNullException(nameof(sourceProperty));
			}
			// Only the property's name is kept as the path. It is resolved by name against the
			// source object when the binding activates, not through the DependencyProperty
			// instance.
			Binding result = new Binding(sourceProperty.Name)
			{
				Source = source,
				Converter = converter,
				ConverterParameter = converterParameter,
				Mode = mode
			};
			// SetBinding replaces any local value or binding already on dp. The returned Binding
			// is in use from here on, and WPF refuses changes to a binding after it has been used.
			BindingOperations.SetBinding(target, dp, result);
			return result;
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, object source, string sourceProperty)
		{
			return target.CreateBinding(dp, source, sourceProperty, (IValueConverter)null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="mode">The binding mode.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, object source, string sourceProperty, BindingMode mode)
		{
			return target.CreateBinding(dp, source, sourceProperty, mode, null, null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, object source, string sourceProperty, IValueConverter converter)
		{
			return target.CreateBinding(dp, source, sourceProperty, converter, null);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <param name="converterParameter">The extra parameter
		/// to pass to the converter.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, object source, string sourceProperty, IValueConverter converter, object converterParameter)
		{
			return target.CreateBinding(dp, source, sourceProperty, BindingMode.Default, converter, converterParameter);
		}

		/// <summary>
		/// Sets a binding on a target.
		/// </summary>
		/// <param name="target">The target object.</param>
		/// <param name="dp">The dependency property on the
		/// target object to be bound.</param>
		/// <param name="source">The source object of the binding.</param>
		/// <param name="sourceProperty">The dependency
		/// property on the source object.</param>
		/// <param name="mode">The binding mode.</param>
		/// <param name="converter">The converter to apply.</param>
		/// <param name="converterParameter">The extra parameter
		/// to pass to the converter.</param>
		/// <returns>The resulting binding.</returns>
		public static BindingBase CreateBinding(this DependencyObject target, DependencyProperty dp, object source, string sourceProperty, BindingMode mode, IValueConverter converter, object converterParameter)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}
			if (dp == null)
			{
				throw new ArgumentNullException(nameof(dp));
			}
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}
			if (sourceProperty == null)
			{
				throw new ArgumentNullException(nameof(sourceProperty));
			}
			// The path string is passed unchanged, so it may use full property-path syntax such as
			// "A.B" or an indexer.
			Binding result = new Binding(sourceProperty)
			{
				Source = source,
				Converter = converter,
				ConverterParameter = converterParameter,
				Mode = mode
			};
			BindingOperations.SetBinding(target, dp, result);
			return result;
		}
		#endregion

		/// <summary>
		/// Default basic settings to be used if none are provided explicitly.
		/// </summary>
		public static BasicSettings DefaultBasicSettings
		{
			get
			{
				// Lazy initialization with no lock. Two threads reaching here together may each
				// build an instance, and the last write wins. The values are captured on first
				// access only, so later changes to the system font or screen size are not picked
				// up. For example, a primary screen 1920 units wide and 1080 high gives 640 × 360.
				if (defaultBasicSettings == null)
				{
					defaultBasicSettings = new BasicSettings()
					{
						LineHeight = SystemFonts.MessageFontSize,
						MaxWindowWidth = SystemParameters.PrimaryScreenWidth / 3,
						MaxWindowHeight = SystemParameters.PrimaryScreenHeight / 3
					};
				}
				// The same instance is returned to every caller. Changing a property on it changes
				// the defaults for all later users.
				return defaultBasicSettings;
			}
		}
		/// <summary>
		/// Stays null until the first read of DefaultBasicSettings.
		/// </summary>
		private static BasicSettings defaultBasicSettings = null;

		/// <summary>
		/// Loads a bitmap from the bitmap provider that is safe to use without
		/// violating inter-thread issues.
		/// </summary>
		/// <param name="source">The source object to load the bitmap from.</param>
		/// <returns>The loaded bitmap.</returns>
		public static BitmapImage LoadBitmap(this IBitmapProvider source)
		{
			// The stream is disposed at the end of the using block, even when decoding throws.
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}
			// BitmapCacheOption.OnLoad makes EndInit read and decode the whole stream at once, so
			// the using block may dispose the stream before the bitmap is returned. With the
			// default cache option the image could try to read from the stream later, after it has
			// been closed.
			using (Stream stream = source.GetPngStream())
			{
				BitmapImage result = new BitmapImage();
				result.BeginInit();
				// BitmapImage accepts CacheOption and StreamSource only between BeginInit and
				// EndInit, so these assignments must stay inside that pair.
				result.CacheOption = BitmapCacheOption.OnLoad;
				result.StreamSource = stream;
				result.EndInit();
				result.Freeze();
				return result;
			}
		}
	}
}
