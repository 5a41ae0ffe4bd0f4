/*
 * Tests for the viewer view models: the before/after label visibility rule, the disabled warnings
 * manager, the viewer control that follows the active document's bus and primary variant, and the
 * window that titles itself from that document. Documents, buses and variants are NSubstitute
 * fakes, and a bus factory backed by a dictionary lets each test check which bus a document switch
 * subscribes to and unsubscribes from.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ViewModels.MVVM.Interfaces;
using GARTARO.C1.ViewModels.Viewer;
using GARTARO.C1.ViewModels.Windows;
using GARTARO.C1.ViewModels.Windows.ExternalViewer;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void BeforeAfterLabels_ShownWithBeforeViewButNeverForAMovie()
        {
            var isMovie = false;
            var shownAtUpdate = new List<bool>();
            BeforeAfterLabelsViewModel? labels = null;
            // The callback reads the flag when it runs, so each recorded entry shows the value
            // already computed at that moment; labels is declared first so the lambda can capture
            // it.
            labels = new BeforeAfterLabelsViewModel(() => shownAtUpdate.Add(labels!.ShowBeforeAfterLabels), () => isMovie);

            // Setting the same value twice still records two entries, and the explicit
            // UpdateBeforeAfterLabels below adds none, so only the property setter triggers the
            // callback.
            labels.HasBeforeView = true;
            labels.HasBeforeView = true;
            isMovie = true;
            // A movie hides the labels even though a before view exists; further down, having no
            // before view hides them for a still as well.
            labels.UpdateBeforeAfterLabels();

            Assert.Equal(new[] { true, true }, shownAtUpdate);
            Assert.False(labels.ShowBeforeAfterLabels);
            labels.HasBeforeView = false;
            isMovie = false;
            labels.UpdateBeforeAfterLabels();
            Assert.False(labels.ShowBeforeAfterLabels);
        }

        [Fact]
        public void DisabledViewerWarningsManager_ShowsNoWarning()
        {
            Assert.Equal(string.Empty, new DisabledViewerWarningsManager().ActiveWarningsText);
        }

        /// <summary>
        /// NSubstitute auto-creates the selection returned by PrimarySelectedCollectionSelection,
        /// so stubbing its PrimaryVariant here makes that variant the one the viewer picks up for
        /// this document.
        /// </summary>
        private static (ICaptureOneDocument Document, IMessageSubscribeService Bus, IVariant Primary) NewDocument()
        {
            var document = Substitute.For<ICaptureOneDocument>();
            var primary = Substitute.For<IVariant>();
            document.PrimarySelectedCollectionSelection!.PrimaryVariant.Returns(primary);
            return (document, Substitute.For<IMessageSubscribeService>(), primary);
        }

        private static ViewerControlViewModel NewViewerControl(
            Dictionary<ICaptureOneDocument, IMessageSubscribeService> argBuses,
            IDocumentDependent argLayers,
            IValuePresenter<bool> argShowToolstrip)
        {
            // The bus factory indexes the dictionary, so every document a test activates must have
            // an entry or the lookup throws.
            return new ViewerControlViewModel(d => argBuses[d], argLayers, argShowToolstrip);
        }

        [Fact]
        public void ViewerControl_FollowsActiveDocumentAndItsPrimaryVariant()
        {
            var (first, firstBus, firstPrimary) = NewDocument();
            var (second, secondBus, secondPrimary) = NewDocument();
            var layers = Substitute.For<IDocumentDependent>();
            var viewer = NewViewerControl(new() { [first] = firstBus, [second] = secondBus }, layers, Substitute.For<IValuePresenter<bool>>());

            viewer.Handle(new ActiveDocumentChangedMessage(first));
            Assert.Same(firstPrimary, viewer.Variant);
            viewer.Handle(new ActiveDocumentChangedMessage(second));

            Assert.Same(second, viewer.Document);
            Assert.Same(secondPrimary, viewer.Variant);
            // Each switch hands the new document to the layers and moves the variant subscription:
            // the old bus is unsubscribed once and the new bus subscribed once.
            layers.Received(1).SetDocument(first);
            layers.Received(1).SetDocument(second);
            firstBus.Received(1).Subscribe<PrimaryVariantChangedMessage>(viewer);
            firstBus.Received(1).Unsubscribe<PrimaryVariantChangedMessage>(viewer);
            secondBus.Received(1).Subscribe<PrimaryVariantChangedMessage>(viewer);
            secondBus.DidNotReceive().Unsubscribe<PrimaryVariantChangedMessage>(viewer);

            var next = Substitute.For<IVariant>();
            // The second argument becomes the viewer's variant, even with null as the first.
            viewer.Handle(new PrimaryVariantChangedMessage(null, next));
            Assert.Same(next, viewer.Variant);

            // A null document clears the variant and unsubscribes the current bus without asking
            // the factory for a new one, since the dictionary cannot be indexed with null.
            viewer.Handle(new ActiveDocumentChangedMessage(null));
            Assert.Null(viewer.Variant);
            layers.Received(1).SetDocument(null);
            secondBus.Received(1).Unsubscribe<PrimaryVariantChangedMessage>(viewer);
        }

        [Fact]
        public void ViewerControl_ForwardsToolstripUntilDisposed()
        {
            var showToolstrip = Substitute.For<IValuePresenter<bool>>();
            showToolstrip.Value.Returns(true);
            var viewer = NewViewerControl(new(), Substitute.For<IDocumentDependent>(), showToolstrip);
            var changes = new List<string?>();
            viewer.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

            // Raising PropertyChanged on the presenter is forwarded as a ShowToolstrip change;
            // after Dispose the second raise must not be forwarded, leaving exactly one recorded
            // name.
            showToolstrip.PropertyChanged += Raise.Event<PropertyChangedEventHandler>(showToolstrip, new PropertyChangedEventArgs("Value"));
            viewer.Dispose();
            showToolstrip.PropertyChanged += Raise.Event<PropertyChangedEventHandler>(showToolstrip, new PropertyChangedEventArgs("Value"));

            Assert.True(viewer.ShowToolstrip);
            Assert.Equal(new[] { nameof(ViewerControlViewModel.ShowToolstrip) }, changes);
        }

        [Fact]
        public void ViewerWindow_TitleAndViewerFollowTheActiveDocument()
        {
            var (document, bus, _) = NewDocument();
            var viewer = NewViewerControl(new() { [document] = bus }, Substitute.For<IDocumentDependent>(), Substitute.For<IValuePresenter<bool>>());
            var menu = new MenuBarViewModel();
            var window = new ViewerWindowViewModel(menu, viewer, d => d == document ? "Session A" : "?");

            window.Handle(new ActiveDocumentChangedMessage(document));
            Assert.Equal("Session A", window.Title);
            Assert.Same(document, viewer.Document);

            // The changing message alone, with no new document, must clear both the title and the
            // viewer's document while the menu view model stays the same.
            window.Handle(new ActiveDocumentChangingMessage());
            Assert.Equal(string.Empty, window.Title);
            Assert.Null(viewer.Document);
            Assert.Same(menu, window.MenuViewModel);
        }
    }
}
