// Stand-in for Xamarin.Forms.Platform.Android's Platform: headless, it shows pages as a phone does and prints what the screen shows.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        private static readonly HashSet<Page> Shown = new HashSet<Page>();
        private static readonly HashSet<ListView> Pending = new HashSet<ListView>();
        private static readonly ConditionalWeakTable<Element, object> Rendered = new ConditionalWeakTable<Element, object>();

        static Platform()
        {
            // Alerts and action sheets are only printed and never answered, so the task that
            // DisplayAlert or DisplayActionSheet returns never completes, unlike Android, where
            // tapping a button completes it.
            MessagingCenter.Subscribe<Page, AlertArguments>(Shown, Page.AlertSignalName, (page, a) =>
                Phone.Show("alert", a.Title + ": " + a.Message + " (" + Join(a.Accept, a.Cancel) + ")"));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Shown, Page.ActionSheetSignalName, (page, a) =>
                Phone.Show("action sheet", a.Title + ": " + Join(a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).ToArray())));
        }

        /// <summary>
        /// Gives a LabelRenderer for a label that has one registered, the row texts last printed (a
        /// string array) for a drawn ListView, and null otherwise, whereas Xamarin.Forms on Android
        /// gives each rendered element its renderer.
        /// </summary>
        public static object GetRenderer(Element element)
        {
            return Rendered.TryGetValue(element, out var renderer) ? renderer : null;
        }

        internal static void SetPage(Page page)
        {
            Shown.Clear();
            Appear(page);
        }

        private static string Join(params string[] buttons)
        {
            return string.Join(" / ", buttons.Where(b => b != null));
        }

        private static IEnumerable<Page> Visible(Page page)
        {
            if (page is FlyoutPage flyout)
                return new[] { flyout.Flyout, flyout.Detail };
            if (page is IPageContainer<Page> container && container.CurrentPage != null)
                return new[] { container.CurrentPage };
            return Enumerable.Empty<Page>();
        }

        private static void Collect(Page page, List<Page> pages)
        {
            if (page == null || !Shown.Add(page))
                return;
            pages.Add(page);
            foreach (var child in Visible(page))
                Collect(child, pages);
        }

        private static void Appear(Page page)
        {
            var pages = new List<Page>();
            Collect(page, pages);
            foreach (var p in pages)
            {
                p.IsPlatformEnabled = true;
                if (!string.IsNullOrEmpty(p.Title))
                    Phone.Show("page", p.Title);
                Render(p);
            }
            foreach (var p in pages)
                p.SendAppearing();
        }

        private static void Disappear(Page page)
        {
            if (page == null || !Shown.Remove(page))
                return;
            foreach (var child in Visible(page))
                Disappear(child);
            page.SendDisappearing();
        }

        private static void Render(Element element, ListView row = null)
        {
            if (!Rendered.TryGetValue(element, out _))
            {
                var renderer = element is Label ? Registrar.Registered.GetHandlerForObject<IRegisterable>(element) as LabelRenderer : null;
                Rendered.Add(element, renderer);
                renderer?.SetElement((Label)element);
                if (element is Label && row != null)
                    element.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == Label.TextProperty.PropertyName)
                            Looper.MainLooper.Post(() => Redraw(row));
                    };
                if (element is NavigationPage navigation)
                {
                    navigation.Pushed += OnPushed;
                    navigation.Popped += OnPopped;
                    navigation.PoppedToRoot += OnPopped;
                }
                else if (element is IPageContainer<Page>)
                {
                    element.PropertyChanging += OnChanging;
                    element.PropertyChanged += OnChanged;
                }
                if (element is ListView list)
                    ((INotifyCollectionChanged)list.TemplatedItems).CollectionChanged += (s, e) => Looper.MainLooper.Post(() => Redraw(list));
            }
            if (element is ListView shownList)
                Redraw(shownList);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                if (!(child is Page))
                    Render(child, row);
        }

        private static void Redraw(ListView list)
        {
            Element page = list;
            while (page != null && !(page is Page))
                page = page.Parent;
            if (!Shown.Contains(page) || !Pending.Add(list))
                return;
            Looper.MainLooper.Post(() =>
            {
                Pending.Remove(list);
                var rows = list.TemplatedItems.ToList();
                rows.ForEach(cell => Render(cell, list));
                // A row shows only its labels' texts and any TextCell's text and detail, joined by
                // " | " with empty ones skipped; other views, such as images and entries, print
                // nothing.
                var texts = rows.Select(cell => string.Join(" | ", Texts(cell).Where(t => !string.IsNullOrEmpty(t)))).ToArray();
                Rendered.TryGetValue(list, out var drawn);
                var shown = drawn as string[] ?? new string[0];
                for (var i = 0; i < texts.Length; i++)
                    if (i >= shown.Length || texts[i] != shown[i])
                        Phone.Show("row " + (i + 1), texts[i]);
                if (texts.Length < shown.Length)
                    Phone.Show("rows", texts.Length.ToString());
                Rendered.AddOrUpdate(list, texts);
            });
        }

        private static IEnumerable<string> Texts(Element element)
        {
            if (element is Label label)
                yield return label.Text;
            if (element is TextCell cell)
            {
                yield return cell.Text;
                yield return cell.Detail;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var text in Texts(child))
                    yield return text;
        }

        private static void OnPushed(object sender, NavigationEventArgs e)
        {
            if (!Shown.Contains((Page)sender))
                return;
            foreach (var page in ((NavigationPage)sender).Navigation.NavigationStack.Where(p => p != e.Page).ToList())
                Disappear(page);
            Appear(e.Page);
        }

        private static void OnPopped(object sender, NavigationEventArgs e)
        {
            if (!Shown.Contains((Page)sender))
                return;
            foreach (var page in (e as PoppedToRootEventArgs)?.PoppedPages.ToList() ?? new List<Page> { e.Page })
                Disappear(page);
            Appear(((NavigationPage)sender).CurrentPage);
        }

        private static void OnChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" && Shown.Contains((Page)sender))
                Disappear(((IPageContainer<Page>)sender).CurrentPage);
        }

        private static void OnChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" && Shown.Contains((Page)sender))
                Appear(((IPageContainer<Page>)sender).CurrentPage);
        }
    }
}
