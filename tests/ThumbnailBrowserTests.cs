/*
 * Tests the thumbnail browser: compare menu generators, the keyboard selection navigator, the
 * cyclic rename navigator, the browser view model and its reaction to document events. The
 * Variants and Collection helpers build fake collections whose filtered variants, primary variant
 * and selection are fixed arrays. Browser builds the view model with fakes and a scroll callback
 * that records variants. DocumentEvents captures the handlers that the browser subscribes on the
 * message bus and fires every event source, so tests can count the thumbnail and overlay requests
 * on the loader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Selection.Manipulators;
using GARTARO.C1.Core.Thumbnails;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.Framework.Validation;
using GARTARO.C1.Framework.Windows;
using GARTARO.C1.ViewModels.Commands;
using GARTARO.C1.ViewModels.DragDrop;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.ProxyProcessing;
using GARTARO.C1.ViewModels.ThumbnailBrowser;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Context;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;
using GARTARO.C1.ViewModels.ThumbnailBrowser.MenuGenerators;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class ThumbnailBrowserTests
    {
        private static IVariant[] Variants(int argCount)
        {
            // Each variant is its own substitute, so tests compare them by reference.
            return Enumerable.Range(0, argCount).Select(_ => Substitute.For<IVariant>()).ToArray();
        }

        /// <summary>
        /// A negative argPrimary means no primary variant, and argSelected lists the indices of the
        /// selected variants.
        /// </summary>
        private static ISimpleCollection Collection(IVariant[] argVariants, int argPrimary, params int[] argSelected)
        {
            var collection = Substitute.For<ISimpleCollection>();
            collection.GetAllFilteredVariants().Returns(argVariants);
            collection.PrimaryVariant.Returns(argPrimary < 0 ? null : argVariants[argPrimary]);
            var selected = argSelected.Select(i => argVariants[i]).ToList();
            var selection = Substitute.For<ICollectionSelection>();
            selection.Count.Returns(selected.Count);
            // Returning through a function gives each GetEnumerator call a fresh enumerator. A
            // single stored enumerator would be used up after the first loop.
            selection.GetEnumerator().Returns(_ => selected.GetEnumerator());
            collection.SelectedVariants.Returns(selection);
            return collection;
        }

        private static ThumbnailBrowserWithCursorToolsViewModel Browser(IThumbnailBrowserNavigator argNavigator, DynamicMonitorInfo argMonitor, List<ICoreVariant>? argScrolled = null)
        {
            // The scroll callback records a variant only when a list is supplied.
            return new ThumbnailBrowserWithCursorToolsViewModel(argMonitor, v => argScrolled?.Add(v),
                Substitute.For<IDeveloperTaskQueue>(), Substitute.For<IReadOnlyFileTypesProvider>(), null!,
                Substitute.For<IMessageBoxPresenter>(), false, null!, new ThumbnailBrowserPickedImagesViewModel(),
                argNavigator, true, Substitute.For<IThumbnailBrowserDragDropHandler>(), Substitute.For<ICursorToolHandler>());
        }

        [Fact]
        public void CompareMenus_OfferTheCurrentCompareCommands()
        {
            var commands = Substitute.For<ICompareVariantCommands>();
            // GetUninitializedObject makes Command instances without running a constructor. The
            // test only compares them by reference.
            var set = (Command)FormatterServices.GetUninitializedObject(typeof(Command));
            var clear = (Command)FormatterServices.GetUninitializedObject(typeof(Command));
            commands.SetCompare.Returns(set);
            commands.ClearCompare.Returns(clear);
            var provided = 0;
            Func<ICompareVariantCommands> provider = () => { provided++; return commands; };

            // The compare menu is expected to offer set and clear, and the pin menu only clear.
            // Each generator calls the provider once, giving two calls in total.
            var compareItems = new CompareVariantMenuGenerator(provider).Generate().Cast<ShortcutMenuItemViewModel>().Select(i => i.Command);
            var pinItems = new ComparePinMenuGenerator(provider).Generate().Cast<ShortcutMenuItemViewModel>().Select(i => i.Command);

            Assert.Equal(new[] { set, clear }, compareItems);
            Assert.Equal(new[] { clear }, pinItems);
            Assert.Equal(2, provided);
        }

        [Fact]
        public void Navigator_MovesAndExtendsTheSelectionByDirectionAndColumns()
        {
            // Eight variants in three columns, with index 1 as both primary and only selected.
            var variants = Variants(8);
            var columns = 3;
            var navigator = new ThumbnailBrowserNavigator(() => columns);
            var collection = Collection(variants, 1, 1);

            // Moving down adds one row: 1 + 3 = 4. The selection is replaced by variant 4 alone,
            // and variant 4 becomes primary.
            Assert.True(navigator.HandleOperation(collection, new SelectionOperation(Direction.Down, SelectionOperationType.Move)));
            collection.Received().SetSelection(variants[4], Arg.Is<IReadOnlyList<IVariant>>(s => s.SequenceEqual(new[] { variants[4] })));

            // The column count is read through the lambda on each call. With 4 columns, down from
            // index 1 predicts 1 + 4 = 5, which is not an end.
            columns = 4;
            Assert.Equal((variants[5], false), navigator.PredictNextSelection(collection, Direction.Down));

            // Extending left from index 1 reaches 0. The old selection is kept and 0 is appended,
            // giving [1, 0] with 0 as primary.
            Assert.True(navigator.HandleOperation(collection, new SelectionOperation(Direction.Left, SelectionOperationType.Extend)));
            collection.Received().SetSelection(variants[0], Arg.Is<IReadOnlyList<IVariant>>(s => s.SequenceEqual(new[] { variants[1], variants[0] })));
        }

        [Theory]
        [InlineData(7, Direction.Right, 0)]
        [InlineData(0, Direction.Left, 7)]
        [InlineData(1, Direction.Up, 6)]
        [InlineData(-1, Direction.Left, 7)]
        [InlineData(-1, Direction.Down, 0)]
        public void Navigator_WrapsAtBothEndsAndStartsAtAnEndWithoutPrimary(int argPrimary, Direction argDirection, int argExpected)
        {
            // Eight variants in three columns. From index 7, right wraps to 0. From 0, left wraps
            // to 7. From 1, up gives 6, matching (1 − 3 + 8) modulo 8. With no primary, left
            // starts at the last item and down at the first.
            var variants = Variants(8);
            var navigator = new ThumbnailBrowserNavigator(() => 3);

            var (variant, isStartOrEnd) = navigator.PredictNextSelection(Collection(variants, argPrimary), argDirection);

            Assert.Same(variants[argExpected], variant);
            // The flag is expected to be true exactly when the result is index 0 or index 7.
            Assert.Equal(argExpected == 0 || argExpected == 7, isStartOrEnd);
        }

        [Fact]
        public void Navigator_TogglesKeepTheLastSelectedAndIgnoreForeignVariants()
        {
            var variants = Variants(3);
            // One column. alone has only variant 0 selected, and two has variants 0 and 2
            // selected.
            var navigator = new ThumbnailBrowserNavigator(() => 1);
            var alone = Collection(variants, 0, 0);
            var two = Collection(variants, 0, 0, 2);

            // Toggling off the only selected variant is refused, so the last selection is kept. A
            // variant that is not in the collection is ignored, and re-selecting the sole selected
            // variant changes nothing. All three calls return false and none of them sets a
            // selection.
            Assert.False(navigator.HandleVariantSelection(alone, variants[0], VariantSelectionMode.Toggle));
            Assert.False(navigator.HandleVariantSelection(alone, Substitute.For<IVariant>(), VariantSelectionMode.Single));
            Assert.False(navigator.HandleVariantSelection(alone, variants[0], VariantSelectionMode.Single));
            alone.DidNotReceiveWithAnyArgs().SetSelection(default, default!);

            // Toggling 0 out of [0, 2] leaves [2], and variant 2 becomes primary.
            Assert.True(navigator.HandleVariantSelection(two, variants[0], VariantSelectionMode.Toggle));
            two.Received().SetSelection(variants[2], Arg.Is<IReadOnlyList<IVariant>>(s => s.SequenceEqual(new[] { variants[2] })));
        }

        [Fact]
        public void RenameNavigator_WrapsAtBothEndsAndOpensTheNeighbourForEditing()
        {
            var variants = Variants(3);
            var items = new ThumbnailBrowserCollectionViewModel();
            // The providers get no navigator, because this test calls the navigator directly and
            // never TryUpdateName.
            items.SetItems(variants.Select(v => new ThumbnailBrowserItem(v, _ => new EditingNameProvider(v, null!))));
            var highlighter = Substitute.For<IHighlight<ICoreVariant>>();
            var navigator = new CyclicRenameNavigator(highlighter) { VariantCollection = items };

            // Neighbours come back as (previous, next) and wrap. For index 0 that is (2, 1), and
            // for index 2 it is (1, 0).
            Assert.Equal((variants[2], variants[1]), navigator.PossibleNavigations(variants[0]));
            Assert.Equal((variants[1], variants[0]), navigator.PossibleNavigations(variants[2]));

            // Accept opens nothing. AcceptAndNext opens the given next variant, index 2, for
            // renaming and highlights it. That makes one highlight in total.
            navigator.Navigate(variants[0], variants[2], EndEditOption.Accept);
            navigator.Navigate(variants[0], variants[2], EndEditOption.AcceptAndNext);

            Assert.True(items.GetItem(variants[2])!.IsRenaming);
            Assert.False(items.GetItem(variants[0])!.IsRenaming);
            highlighter.Received(1).Highlight(Arg.Any<ICoreVariant>());
            highlighter.Received(1).Highlight(variants[2]);

            // After Dispose, neighbour lookups return (null, null), and highlighting no longer
            // starts a rename.
            navigator.Dispose();
            navigator.Highlight(variants[0]);
            Assert.Equal(((IVariant?)null, (IVariant?)null), navigator.PossibleNavigations(variants[0]));
            Assert.False(items.GetItem(variants[0])!.IsRenaming);
        }

        /// <summary>
        /// Edits as the browser's own name providers do (those listen through weak events, which
        /// Mono lacks): ending the edit moves to the neighbour the key asks for, then stops editing.
        /// </summary>
        private sealed class EditingNameProvider : ViewModelBase, IThumbnailNameProvider
        {
            private readonly IVariant m_variant;
            private readonly IThumbnailBrowserRenameNavigate m_navigator;
            private bool m_isEditing;

            public EditingNameProvider(IVariant argVariant, IThumbnailBrowserRenameNavigate argNavigator)
            {
                m_variant = argVariant;
                m_navigator = argNavigator;
            }

            public string Name => string.Empty;

            public bool IsEditing
            {
                get => m_isEditing;
                set => NotifyIfValueChanged(value, ref m_isEditing);
            }

            /// <summary>
            /// The new name is ignored. The method always reports success and hands the end-edit
            /// option to the navigator along with this variant's neighbours.
            /// </summary>
            public bool TryUpdateName(string argNewValue, EndEditOption argEndEditOption)
            {
                var (prev, next) = m_navigator.PossibleNavigations(m_variant);
                m_navigator.Navigate(prev, next, argEndEditOption);
                IsEditing = false;
                return true;
            }
        }

        [Fact]
        public void Browser_RenameThenTabOpensTheNextNameAndClosesThePrevious()
        {
            var variants = Variants(6);
            var browser = Browser(Substitute.For<IThumbnailBrowserNavigator>(), new DynamicMonitorInfo());
            browser.ActiveCollection = Collection(variants, 0);
            // The browser itself serves as the highlighter, so navigating starts a rename through
            // the browser.
            var navigator = new CyclicRenameNavigator(browser) { VariantCollection = browser.BrowserItemsViewModel };
            // Every provider shares the navigator, so TryUpdateName on one item moves the edit to
            // its neighbour.
            browser.BrowserItemsViewModel.SetItems(variants.Select(v => new ThumbnailBrowserItem(v, _ => new EditingNameProvider(v, navigator))));
            var renamed = browser.BrowserItemsViewModel.GetItem(variants[1])!;
            var next = browser.BrowserItemsViewModel.GetItem(variants[2])!;
            var changes = new List<string?>();
            renamed.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

            browser.Rename(variants[1]);
            Assert.True(renamed.NameProvider.IsEditing);
            // AcceptAndNext on variant 1 is expected to open variant 2 for editing and renaming
            // and close the rename on variant 1.
            Assert.True(renamed.NameProvider.TryUpdateName("beach", EndEditOption.AcceptAndNext));

            Assert.True(next.NameProvider.IsEditing);
            Assert.True(next.IsRenaming);
            Assert.False(renamed.IsRenaming);
            browser.Rename(variants[1]);
            // Variant 1 reports IsRenaming three times: on, off, then on again after the second
            // Rename.
            Assert.Equal(new[] { "IsRenaming", "IsRenaming", "IsRenaming" }, changes);
        }

        [Fact]
        public void Browser_FollowsTheFilteredVariantsOfItsCollectionOnly()
        {
            var variants = Variants(7);
            var shown = variants.Take(6).ToList();
            var collection = Substitute.For<ISimpleCollection>();
            // Returning through a function makes later edits to shown visible to the browser.
            collection.GetAllFilteredVariants().Returns(_ => shown.ToArray());
            var browser = Browser(Substitute.For<IThumbnailBrowserNavigator>(), new DynamicMonitorInfo());
            browser.ActiveCollection = collection;
            var kept = browser.GetThumbnailItem(variants[0]);
            // Raises FilteredVariantCount changed on the given collection, which the browser is
            // expected to react to by reloading its items.
            void RaiseCountChanged(ISimpleCollection argCollection) => argCollection.PropertyChanged +=
                Raise.Event<PropertyChangedEventHandler>(argCollection, new PropertyChangedEventArgs(nameof(ISimpleCollection.FilteredVariantCount)));

            // Adding a seventh variant and raising the event grows the browser to seven items. The
            // item for variant 0 is expected to be the same instance, not rebuilt.
            shown.Add(variants[6]);
            RaiseCountChanged(collection);
            Assert.Equal(7, browser.BrowserItemsViewModel.Items.Count);
            Assert.Same(kept, browser.GetThumbnailItem(variants[0]));

            var other = Collection(variants.Take(2).ToArray(), -1);
            // After switching to a two-variant collection, an event from the old collection no
            // longer changes the item count.
            browser.ActiveCollection = other;
            RaiseCountChanged(collection);
            Assert.Equal(2, browser.BrowserItemsViewModel.Items.Count);

            // After Dispose, events from the current collection are ignored too, so the count
            // stays at two.
            browser.Dispose();
            other.GetAllFilteredVariants().Returns(variants);
            RaiseCountChanged(other);
            Assert.Equal(2, browser.BrowserItemsViewModel.Items.Count);
        }

        [Fact]
        public void FileNameValidator_RefusesEmptyAndForbiddenNames()
        {
            var validator = new FileNameValidator();

            // Empty, whitespace-only and slash-containing names are refused. A name with an inner
            // space is accepted.
            Assert.False(validator.IsValid(""));
            Assert.False(validator.IsValid("  "));
            Assert.False(validator.IsValid("a/b"));
            Assert.True(validator.IsValid("beach 2"));
        }

        [Fact]
        public void Browser_GivesItemsUpdatesThumbnailsAndShowsMessages()
        {
            var variants = Variants(4);
            var collection = Collection(variants, 0, 0);
            var navigator = Substitute.For<IThumbnailBrowserNavigator>();
            // The navigator accepts any operation on this collection, so the browser goes on to
            // scroll.
            navigator.HandleOperation(collection, Arg.Any<SelectionOperation>()).Returns(true);
            var scrolled = new List<ICoreVariant>();
            var browser = Browser(navigator, new DynamicMonitorInfo(), scrolled);
            var changes = new List<string?>();
            browser.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

            browser.ActiveCollection = collection;
            var item = browser.GetThumbnailItem(variants[2]);
            // The version is read before the cache update, which is expected to raise it by
            // exactly one.
            var version = ((ThumbnailBrowserItem)item!).ThumbnailVersion;
            browser.OnThumbnailUpdatedInCache(item);
            browser.SetCustomMessage("No images");
            // With the arguments false and true, the browser is expected to forward an Extend
            // operation to the right. It then scrolls to the collection's primary, index 0, which
            // the scrolled list records.
            browser.SelectNextPrimaryVariant(Direction.Right, false, true);

            Assert.Same(variants[2], item.Variant);
            Assert.Equal(version + 1, ((ThumbnailBrowserItem)item).ThumbnailVersion);
            // A variant that is not in the active collection has no item.
            Assert.Null(browser.GetThumbnailItem(Substitute.For<IVariant>()));
            Assert.Equal("No images", browser.BrowserItemsViewModel.CustomStatusMessage);
            Assert.Contains(nameof(browser.ActiveCollection), changes);
            navigator.Received(1).HandleOperation(collection, new SelectionOperation(Direction.Right, SelectionOperationType.Extend));
            Assert.Equal(new ICoreVariant[] { variants[0] }, scrolled);
        }

        private sealed class DocumentEvents
        {
            /// <summary>
            /// Holds every event source the browser listens to, so one call can raise them all.
            /// </summary>
            public readonly ILoadThumbnail Loader = Substitute.For<ILoadThumbnail>();
            public readonly IProxyManager Proxies = Substitute.For<IProxyManager>();
            public readonly IColorProfileManager Profiles = Substitute.For<IColorProfileManager>();
            public readonly IBriviVelDocument Document = Substitute.For<IBriviVelDocument>();
            public readonly DynamicMonitorInfo Monitor = new();
            public IHandleMessage<ImageCameOnlineMessage>? CameOnline;
            public IHandleMessage<ProxyFileDownloadedMessage>? ProxyDownloaded;

            public DocumentEvents()
            {
                var bus = Substitute.For<IMessageBus>();
                Document.MessageBus.Returns(bus);
                // Arg.Do stores each handler on Subscribe and clears it on Unsubscribe. A null
                // field after Dispose therefore proves that the browser unsubscribed.
                bus.Subscribe(Arg.Do<IHandleMessage<ImageCameOnlineMessage>>(h => CameOnline = h));
                bus.Subscribe(Arg.Do<IHandleMessage<ProxyFileDownloadedMessage>>(h => ProxyDownloaded = h));
                bus.Unsubscribe(Arg.Do<IHandleMessage<ImageCameOnlineMessage>>(_ => CameOnline = null));
                bus.Unsubscribe(Arg.Do<IHandleMessage<ProxyFileDownloadedMessage>>(_ => ProxyDownloaded = null));
            }

            /// <summary>
            /// Raises each source once, in this order: proxy ready event, proxy downloaded message,
            /// came-online message, proof profile change, screen profile change and a variant
            /// property change.
            /// </summary>
            public void RaiseAll(IImage argImage, IVariant argVariant, string argPropertyName)
            {
                Proxies.ProxyReadyEvent += Raise.EventWith(new ProxyReadyEventArgs(argImage));
                ProxyDownloaded?.Handle(new ProxyFileDownloadedMessage(argImage));
                CameOnline?.Handle(new ImageCameOnlineMessage(argImage));
                Profiles.ProofProfileChanged += Raise.Event();
                // Assigning a changed string is expected to count as a screen profile change.
                Monitor.ScreenProfile += "x";
                argVariant.PropertyChanged += Raise.Event<PropertyChangedEventHandler>(argVariant, new PropertyChangedEventArgs(argPropertyName));
            }
        }

        [Fact]
        public void ThumbnailUpdates_AskForTheThumbnailsTheirEventConcerns()
        {
            var variants = Variants(3);
            var image = Substitute.For<IImage>();
            // The image owns variants 0 and 1, but the browser shows 0 and 2, so variant 1 is the
            // image variant that is not shown.
            image.Variants.Returns(new[] { variants[0], variants[1] });
            var events = new DocumentEvents();
            var browser = Browser(Substitute.For<IThumbnailBrowserNavigator>(), events.Monitor);
            browser.ActiveCollection = Collection(new[] { variants[0], variants[2] }, -1);
            browser.SetDocument(events.Document, Substitute.For<IDestinationDocumentManager>(), events.Loader,
                events.Proxies, Substitute.For<IFocusMaskManager>(), events.Profiles);
            // Marks both shown items as visible. The loader calls are then cleared so that only
            // event-driven requests are counted.
            browser.UpdateVisibleItemsIfNeeded(0, 1);
            events.Loader.ClearReceivedCalls();

            events.RaiseAll(image, variants[2], "Exposure");
            // Variant 0 also reports a Document change. Together with the other sources, the test
            // allows only one full-refresh request for variant 0.
            variants[0].PropertyChanged += Raise.Event<PropertyChangedEventHandler>(variants[0], new PropertyChangedEventArgs("Document"));

            // Proxy event and proxy message each ask for the shown variant of the image; the
            // variant of the image that the browser does not show is left out.
            events.Loader.Received(2).RequestThumbnail(variants[0], false);
            events.Loader.Received(1).RequestThumbnail(variants[0], true);
            // The Exposure change on variant 2 is expected to produce one request with the flag
            // set.
            events.Loader.Received(1).RequestThumbnail(variants[2], true);
            events.Loader.DidNotReceive().RequestThumbnail(variants[1], Arg.Any<bool>());
            // Proof profile and screen profile each renew the overlays of both visible thumbnails.
            events.Loader.Received(2).RequestOverlays(variants[0], ApplicationSettingsTypes.ColorManagement);
            events.Loader.Received(2).RequestOverlays(variants[2], ApplicationSettingsTypes.ColorManagement);
        }

        [Fact]
        public void ThumbnailUpdates_AskNothingAfterDispose()
        {
            var variants = Variants(1);
            var image = Substitute.For<IImage>();
            image.Variants.Returns(variants);
            var events = new DocumentEvents();
            var browser = Browser(Substitute.For<IThumbnailBrowserNavigator>(), events.Monitor);
            browser.ActiveCollection = Collection(variants, -1);
            browser.SetDocument(events.Document, Substitute.For<IDestinationDocumentManager>(), events.Loader,
                events.Proxies, Substitute.For<IFocusMaskManager>(), events.Profiles);
            // Makes the single item visible, so any request after Dispose would show up on the
            // loader.
            browser.UpdateVisibleItemsIfNeeded(0, 0);
            events.Loader.ClearReceivedCalls();

            browser.Dispose();
            events.RaiseAll(image, variants[0], "Exposure");

            // After Dispose, no event source leads to any loader call, and both message handlers
            // are unsubscribed.
            Assert.Empty(events.Loader.ReceivedCalls());
            Assert.Null(events.CameOnline);
            Assert.Null(events.ProxyDownloaded);
        }
    }
}
