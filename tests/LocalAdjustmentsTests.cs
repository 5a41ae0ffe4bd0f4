/*
 * Tests the local-adjustments layer view models against a substituted layers adapter and
 * substituted images, variants and buses. CoreStack keeps the adapter's answers on a mutable
 * ascending list and selected core index. Tests change that state, raise the adapter's events,
 * then check the list view model's order and indices. The view shows the core stack reversed with
 * the background appended, so with N core layers view index i maps to core index N-1-i, and view
 * index N is the background, matching core index -1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;
using GARTARO.C1.ViewModels.CursorTools;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Core;
using GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class LocalAdjustmentsTests
    {
        /// <summary>
        /// The layers adapter as the layers list sees it: a core stack in ascending order and its
        /// selected core index, which the adapter's events announce.
        /// </summary>
        private sealed class CoreStack
        {
            /// <summary>
            /// Ascending core order, index 0 at the bottom. Tests edit it directly; the adapter
            /// reads it on each call, so a change shows up at the next query or raised event.
            /// </summary>
            public readonly List<CoreLocalAdjustmentsLayer> Layers;
            /// <summary>
            /// Core index of the selected layer; the tests use -1 for the background.
            /// </summary>
            public int Selected;
            public readonly ILocalAdjustmentsLayersAdapter Adapter = Substitute.For<ILocalAdjustmentsLayersAdapter>();

            public CoreStack(params CoreLocalAdjustmentsLayer[] argAscending)
            {
                Layers = argAscending.ToList();
                // Starts on the top core layer, which the list shows at view index 0.
                Selected = Layers.Count - 1;
                // Each Returns takes a lambda, so the substitute reads the live list and selection
                // on every call instead of a value fixed at construction.
                Adapter.GetCount().Returns(_ => Layers.Count);
                Adapter.GetLayersOrderedAscending().Returns(_ => Layers.ToArray());
                Adapter.GetSelectedLayerIndex().Returns(_ => Selected);
                // Records the requested core index and reports success; a test can override one
                // index with Returns(false) to make the core refuse it.
                Adapter.SetSelectedLayerIndex(Arg.Any<int>()).Returns(c =>
                {
                    Selected = c.Arg<int>();
                    return true;
                });
            }

            /// <summary>
            /// Raise.Event invokes the handlers the list view model subscribed on the adapter.
            /// </summary>
            public void RaiseLayersUpdated() => Adapter.LayersUpdated += Raise.Event<Action>();

            public void RaiseSelectionChanged() => Adapter.SelectedLayerIndexChanged += Raise.Event<Action>();
        }

        private static CoreLocalAdjustmentsLayer Layer(string argName, CoreCloneMethod argMethod = CoreCloneMethod.Adjustment)
            => new(argName, argMethod);

        /// <summary>
        /// A null bus is replaced by a fresh substitute, so tests that check no messages need not
        /// pass one.
        /// </summary>
        private static LayersListViewModel List(CoreStack argCore, IMessageBus? argBus = null)
            => LayersListViewModel.CreateWithBackgroundLayer(argCore.Adapter, new BackgroundLayerViewModel("Background"),
                true, () => true, argBus ?? Substitute.For<IMessageBus>());

        private static string[] Names(LayersListViewModel argList) => argList.LayersList.Select(i => i.Layer.Name).ToArray();

        [Fact]
        public void LayersList_ShowsNewestFirstWithBackgroundLast_AndRebuildsOnCoreUpdate()
        {
            var a = Layer("A");
            // Selected = 0 is A; with two layers it is shown at view index 2-1-0 = 1, which the
            // next asserts check.
            var core = new CoreStack(a, Layer("B", CoreCloneMethod.Clone)) { Selected = 0 };
            var list = List(core);

            Assert.Equal(new[] { "B", "A", "Background" }, Names(list));
            Assert.Equal(1, list.SelectedLayerIndex);
            // CloneMethod follows the selected layer A, not the top layer B, which is a clone.
            Assert.Equal(CoreCloneMethod.Adjustment, list.CloneMethod);
            Assert.False(list.IsBackgroundSelected);

            // Kept to show that a rebuild replaces the item view models.
            var oldViewModel = list.LayersList[1].Layer;
            var resets = new List<NotifyCollectionChangedAction>();
            // The single Reset checks that a core update rebuilds the whole list instead of
            // raising one change per item.
            list.LayersList.CollectionChanged += (_, e) => resets.Add(e.Action);
            core.Layers.Add(Layer("C", CoreCloneMethod.Heal));
            core.RaiseLayersUpdated();

            Assert.Equal(new[] { "C", "B", "A", "Background" }, Names(list));
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(resets));
            // The core selection is still index 0, now at view index 3-1-0 = 2.
            Assert.Equal(2, list.SelectedLayerIndex);
            a.LayerName = "renamed";
            Assert.Equal("A", oldViewModel.Name); // replaced view models no longer follow their core layer

            // With no core layers and selection -1, only the background remains, at view index 0,
            // the count of core layers.
            core.Layers.Clear();
            core.Selected = -1;
            core.RaiseLayersUpdated();

            Assert.Equal(new[] { "Background" }, Names(list));
            Assert.Equal(0, list.SelectedLayerIndex);
            Assert.True(list.IsBackgroundSelected);
            Assert.Equal(CoreCloneMethod.None, list.CloneMethod);
        }

        [Fact]
        public void LayersList_MapsSelectionBetweenViewAndCore()
        {
            var bus = Substitute.For<IMessageBus>();
            // Core indices 0 A, 1 H, 2 C; view order C, H, A, Background.
            var core = new CoreStack(Layer("A"), Layer("H", CoreCloneMethod.Heal), Layer("C", CoreCloneMethod.Clone));
            var list = List(core, bus);

            // View 1 maps to core 3-1-1 = 1, the heal layer.
            list.SelectedLayerIndex = 1;
            Assert.Equal(1, core.Selected);
            Assert.Equal(CoreCloneMethod.Heal, list.CloneMethod);

            // View 3 equals the core count, so it is the background and sets core -1.
            list.SelectedLayerIndex = 3;
            Assert.Equal(-1, core.Selected);
            Assert.True(list.IsBackgroundSelected);

            // View 2 maps to core 0, which the core now refuses.
            core.Adapter.SetSelectedLayerIndex(0).Returns(false);
            list.SelectedLayerIndex = 2;
            Assert.Equal(3, list.SelectedLayerIndex); // refused by the core: back to the background

            // Core 2 maps to view 0; a real layer selected by the core posts one
            // LayerChangedMessage with its method.
            core.Selected = 2;
            core.RaiseSelectionChanged();
            Assert.Equal(0, list.SelectedLayerIndex);
            bus.Received(1).Post(Arg.Is<LayerChangedMessage>(m => m.CloneMethod == CoreCloneMethod.Clone));

            core.Selected = -1;
            core.RaiseSelectionChanged();
            Assert.Equal(3, list.SelectedLayerIndex);
            bus.Received(1).Post(Arg.Any<LayerChangedMessage>()); // the background posts no message

            list.SelectedLayerIndex = 1;
            // A cleared view selection is taken as the background, not as no selection.
            list.SelectedLayerIndex = -1; // the view clears its selection
            Assert.Equal(3, list.SelectedLayerIndex);
            Assert.True(list.IsBackgroundSelected);
        }

        [Fact]
        public void LayersList_AddsEachLayerKindThroughTheAdapter()
        {
            // An empty stack; each add method answers true only for the argument given here.
            var core = new CoreStack();
            core.Adapter.AddAdjustmentLayer(true).Returns(true);
            core.Adapter.AddAdjustmentLayerFromBackground().Returns(true);
            core.Adapter.AddRepairLayer(CoreCloneMethod.Clone).Returns(true);
            var list = List(core);

            // FillNewLayers = true is passed to AddAdjustmentLayer(true); the new layer is
            // reported at view index 0.
            Assert.True(list.TryAddNewLayer(new AdjustmentLayerViewModelSettings { FillNewLayers = true }, out var index));
            Assert.Equal(0, index);
            // Adding from the background goes to AddAdjustmentLayerFromBackground, so
            // AddAdjustmentLayer(false) is never called.
            Assert.True(list.TryAddNewLayer(new AdjustmentLayerViewModelSettings(), out _, argAddFromBackground: true));
            Assert.True(list.TryAddNewLayer(new CloneRepairLayerViewModelSettings(), out _));
            // AddRepairLayer(Heal) was not configured, so the substitute returns false and the out
            // index is -1.
            Assert.False(list.TryAddNewLayer(new HealRepairLayerViewModelSettings(), out index)); // refused by the core
            Assert.Equal(-1, index);

            core.Adapter.Received(1).AddAdjustmentLayerFromBackground();
            core.Adapter.DidNotReceive().AddAdjustmentLayer(false);
            core.Adapter.Received(1).AddRepairLayer(CoreCloneMethod.Heal);
        }

        [Fact]
        public void LayersList_AllowsFifteenCoreLayersBesideTheBackground()
        {
            // Fourteen core layers, L0 to L13.
            var core = new CoreStack(Enumerable.Range(0, 14).Select(i => Layer("L" + i)).ToArray());
            var list = List(core);

            Assert.True(list.CanMoreLayersBeAdded());
            // No update event is raised, so the limit check has to read the core's current state
            // rather than the displayed list.
            core.Layers.Add(Layer("L14"));
            Assert.False(list.CanMoreLayersBeAdded());
        }

        [Fact]
        public void LayersList_RemovesSelectedLayerAndSelectsOneOfTheSameKind()
        {
            // The top layer H2 is selected. The stubbed removal deletes it, moves the core
            // selection to A1 and raises an update, as a core would.
            var core = new CoreStack(Layer("H0", CoreCloneMethod.Heal), Layer("A1"), Layer("H2", CoreCloneMethod.Heal));
            core.Adapter.RemoveLayer(2).Returns(_ =>
            {
                core.Layers.RemoveAt(2);
                core.Selected = 1;
                core.RaiseLayersUpdated();
                return true;
            });
            var list = List(core);

            list.RemoveSelectedLayer();

            // The list then moves the selection from the adjustment A1 to H0, the remaining heal
            // layer, the same kind as the removed one: view 1, core 0.
            Assert.Equal(new[] { "A1", "H0", "Background" }, Names(list));
            Assert.Equal(1, list.SelectedLayerIndex);
            Assert.Equal(0, core.Selected);

            // With the background selected, removal does nothing, so RemoveLayer stays at one
            // call.
            list.SelectedLayerIndex = list.GetBackgroundIndex();
            list.RemoveSelectedLayer();
            core.Adapter.Received(1).RemoveLayer(Arg.Any<int>());
        }

        [Fact]
        public void LayersList_MoveAndMaskCommandsUseCoreIndices()
        {
            // Three layers; view index i maps to core index 2-i.
            var core = new CoreStack(Layer("A"), Layer("B"), Layer("C"));
            core.Adapter.MoveLayer(2, 1).Returns(true);
            var list = List(core);

            // View 0 to view 1 becomes core 2 to core 1, and the selection follows the moved layer
            // to core 1.
            list.MoveLayer(0, 1);
            list.FillMask(0);
            list.InvertMask(2);
            list.CopyMaskFromOtherAdjustmentLayer(0, 2);

            core.Adapter.Received(1).MoveLayer(2, 1);
            Assert.Equal(1, core.Selected);
            core.Adapter.Received(1).FillMask(2);
            core.Adapter.Received(1).InvertMask(0);
            core.Adapter.Received(1).CopyMaskFromOtherAdjustmentLayer(2, 0);
            // View index 3 is the background, which can be neither source nor target of a move.
            Assert.Throws<ArgumentException>(() => list.MoveLayer(3, 0));
            Assert.Throws<ArgumentException>(() => list.MoveLayer(0, 3));
            // Indices outside 0 to 3 fail with IndexOutOfRangeException instead.
            Assert.Throws<IndexOutOfRangeException>(() => list.MoveLayer(-1, 0));
            Assert.Throws<IndexOutOfRangeException>(() => list.MoveLayer(0, 4));
        }

        [Fact]
        public void LayersList_RefusesDragWhileContextMenuIsOpen()
        {
            var list = List(new CoreStack(Layer("A")));
            var item = list.LayersList[0];

            // While the context menu is open, a drag cannot begin and the list does not enter
            // dragging.
            list.IsContextMenuOpened = true;
            Assert.False(item.TryBeginDrag());
            Assert.False(list.IsDraggingLayer);

            list.IsContextMenuOpened = false;
            Assert.True(item.TryBeginDrag());
            Assert.True(list.IsDraggingLayer);
            item.EndDrag();
            Assert.False(list.IsDraggingLayer);
        }

        [Fact]
        public void LayerViewModelFactory_CreatesTheViewModelOfEachLayerKind()
        {
            var factory = new LayerViewModelFactory(LocalAdjustmentsI18N.GetLayerTypeString);
            // Settings come from the layer's own method, so each call gets settings that match the
            // layer.
            ILayerViewModel Create(ICoreLocalAdjustmentsLayerTypeSpecific argLayer)
                => factory.Create(argLayer, LayerViewModelSettingsFactory.CreateFromCloneMethod(argLayer.Method));

            var adjustment = Create(new SimpleLocalAdjustmentsLayerProperties("Sky", true));
            // A Stamp layer becomes a CloneRepairLayerViewModel labelled "Clone".
            var clone = Create(Layer("C", CoreCloneMethod.Stamp));
            var heal = Create(Layer("H", CoreCloneMethod.Heal));

            Assert.IsType<AdjustmentLayerViewModel>(adjustment);
            Assert.Equal("Adjust", ((IMaskedLayerViewModel)adjustment).LayerTypeDisplayName);
            Assert.True(adjustment.CanAddLuma);
            Assert.True(adjustment.DoesLayerSupportStyles());
            Assert.IsType<CloneRepairLayerViewModel>(clone);
            Assert.Equal("Clone", ((IMaskedLayerViewModel)clone).LayerTypeDisplayName);
            Assert.False(clone.CanAddLuma);
            Assert.False(clone.DoesLayerSupportStyles());
            Assert.IsType<HealRepairLayerViewModel>(heal);
            Assert.True(heal.IsMatching(new HealRepairLayerViewModelSettings()));
            Assert.False(heal.IsMatching(new CloneRepairLayerViewModelSettings()));
            Assert.False(heal.DoesLayerSupportStyles());

            var background = new BackgroundLayerViewModel("Background");
            Assert.True(background.IsMatching(new BackgroundLayerViewModelSettings()));
            Assert.True(background.DoesLayerSupportStyles());
            Assert.True(new InvalidLayerViewModel().IsMatching(new InvalidLayerViewModelSettings()));
            // A core layer cannot be paired with background or invalid settings.
            Assert.Throws<ArgumentException>(() => factory.Create(Layer("X"), new BackgroundLayerViewModelSettings()));
            Assert.Throws<ArgumentException>(() => factory.Create(Layer("X"), new InvalidLayerViewModelSettings()));
            // A method value cast from 7 is rejected by both the settings factory and the label
            // lookup.
            Assert.Throws<ArgumentException>(() => LayerViewModelSettingsFactory.CreateFromCloneMethod((CoreCloneMethod)7));
            Assert.Throws<ArgumentException>(() => LocalAdjustmentsI18N.GetLayerTypeString((CoreCloneMethod)7));
        }

        [Fact]
        public void LayerViewModel_FollowsItsCoreLayerUntilDisposed()
        {
            // The third argument is the opacity read back below.
            var core = new CoreLocalAdjustmentsLayer("A", CoreCloneMethod.Adjustment, 0.5f);
            var viewModel = new AdjustmentLayerViewModel(core, "Adjust");

            Assert.Equal(0.5f, viewModel.LayerOpacity);
            // Name and IsEnabled pass both ways between view model and core layer.
            viewModel.Name = "Sky";
            Assert.Equal("Sky", core.LayerName);
            core.LayerEnabled = false;
            Assert.False(viewModel.IsEnabled);
            viewModel.IsEnabled = true;
            Assert.True(core.LayerEnabled);

            // After Dispose the view model keeps its last name and ignores later core renames.
            viewModel.Dispose();
            core.LayerName = "Other";
            Assert.Equal("Sky", viewModel.Name);
        }

        [Fact]
        public void SimpleLayerFactory_AddsFillsAndDuplicatesThroughTheVariantsCollection()
        {
            var layers = Substitute.For<ILocalAdjustmentsLayerCollection>();
            var image = Substitute.For<ICoreImage>();
            var variant = Substitute.For<IVariant>();
            variant.LocalAdjustmentsLayers.Returns(layers);
            variant.CoreImage.Returns(image);
            var added = new List<CoreLocalAdjustmentsLayer>();
            // Arg.Do records each layer passed to Add, in order, so added[i] is the i-th layer
            // created.
            layers.Add(Arg.Do<CoreLocalAdjustmentsLayer>(added.Add), Arg.Any<IImage>()).Returns(true);
            // Every new layer gets the name this function returns.
            var factory = new SimpleLocalAdjustmentsLayerFactory(() => "Layer");

            Assert.True(factory.TryAddLayer(variant, CoreCloneMethod.Heal));
            Assert.True(factory.TryAddLayerFromBackground(variant));
            Assert.Equal(CoreCloneMethod.Heal, added[0].Method);
            Assert.Equal(CoreCloneMethod.Adjustment, added[1].Method);
            Assert.Equal("Layer", added[0].LayerName);
            // A plain add leaves the mask alone; adding from the background fills it.
            image.DidNotReceive().FillLayerMask(added[0]);
            image.Received(1).FillLayerMask(added[1]);

            // Makes core layer 0 the selected layer, the source of the duplicate.
            layers.Count.Returns(2);
            layers.SelectedLayerIndex.Returns(0);
            layers[0].Returns(added[0]);
            added[0].LayerName = "Skin";
            Assert.True(factory.TryDuplicateLayer(variant));
            // The copy keeps the source's current name and method, and its mask is copied from the
            // source.
            Assert.Equal(("Skin", CoreCloneMethod.Heal), (added[2].LayerName, added[2].Method));
            image.Received(1).CopyLayerMask(added[0], added[2]);

            // With no selected layer there is nothing to duplicate.
            layers.SelectedLayerIndex.Returns(-1);
            Assert.False(factory.TryDuplicateLayer(variant));
            layers.Add(Arg.Any<CoreLocalAdjustmentsLayer>(), Arg.Any<IImage>()).Returns(false);
            Assert.False(factory.TryAddLayer(variant, CoreCloneMethod.Invalid, argFilled: true));
            image.Received(1).FillLayerMask(Arg.Any<CoreLocalAdjustmentsLayer>()); // a refused layer is not filled
            // Without a layer collection on the variant, adding fails.
            variant.LocalAdjustmentsLayers.Returns((ILocalAdjustmentsLayerCollection?)null);
            Assert.False(factory.TryAddLayer(variant, CoreCloneMethod.Invalid));
        }

        [Fact]
        public void CoreLayer_FeathersOnTheGivenImageAndCancelsOnItsVariantsImage()
        {
            var variantImage = Substitute.For<ICoreImage>();
            var variant = Substitute.For<IVariant>();
            variant.CoreImage.Returns(variantImage);
            var layer = new CoreLocalAdjustmentsLayer("Sky", CoreCloneMethod.Adjustment, 1f, variant);
            IMaskedCoreLocalAdjustmentsLayer masked = layer;
            var previewImage = Substitute.For<ICoreImage>();

            // Feathering goes to the image passed in, while cancelling goes to the image of the
            // layer's variant.
            masked.ApplyFeatherMask(previewImage, 12.5f);
            masked.CancelFeatherMask();

            previewImage.Received(1).FeatherLayerMask(layer, 12.5f);
            variantImage.DidNotReceiveWithAnyArgs().FeatherLayerMask(default!, default);
            variantImage.Received(1).CancelLayerMaskFeather(layer);
        }

        [Fact]
        public void CoreLayer_ClearsItsMaskWithTheBusOfTheVariantsDocument()
        {
            var image = Substitute.For<ICoreImage>();
            var variant = Substitute.For<IVariant>();
            variant.CoreImage.Returns(image);
            var bus = Substitute.For<IMessageBus>();
            // Setting the bus through variant.Document! configures the Document the substitute
            // returns automatically.
            variant.Document!.MessageBus.Returns(bus);
            var layer = new CoreLocalAdjustmentsLayer("Sky", CoreCloneMethod.Adjustment, 1f, variant);

            // The layers adapter reaches the bus this way before it clears the mask.
            var documentBus = ((IDocumentProvider?)variant)?.Document?.MessageBus;
            layer.ClearMask(variant, documentBus);

            Assert.Same(bus, documentBus);
            image.Received(1).ClearLayerMask(layer);
        }

        [Fact]
        public void LocalAdjustmentsViewModel_FollowsVariantSelectionReadOnlyImageAndSelectedLayer()
        {
            var core = new CoreStack(Layer("A"), Layer("H", CoreCloneMethod.Heal));
            var list = List(core);
            // Built on a two-layer list whose top layer, view 0, is the heal layer H.
            var viewModel = new LocalAdjustmentsViewModel(list, Substitute.For<ICursorToolButtonViewModel>(),
                _ => Substitute.For<IMenuGenerator>(), () => true, () => null!);

            Assert.Equal(new[] { "Adjust" }, viewModel.LayerTypes.Keys); // clone and heal need a licence
            // Nothing is editable until a variant is selected.
            Assert.False(viewModel.IsVariantSelectedAndEditable);
            viewModel.HandleAnySelectedVariantsChanged(true);
            Assert.True(viewModel.IsLayerLocalAndEditable);
            // Luma is off because the selected layer is the heal layer, and repair layers cannot
            // add luma.
            Assert.False(viewModel.IsLumaEnabled);
            Assert.Equal(CoreCloneMethod.Heal, viewModel.GetSelectedLayerCloneMethod());

            // A read-only image also makes the layers list itself non-editable.
            viewModel.HandleImageReadOnlyChanged(true);
            Assert.False(viewModel.IsVariantSelectedAndEditable);
            Assert.False(viewModel.IsLayerLocalAndEditable);
            Assert.False(list.AreLayersEditable);

            viewModel.HandleImageReadOnlyChanged(false);
            // The stub answers only AddAdjustmentLayer(false), so the command must add an unfilled
            // adjustment layer for the list to grow.
            core.Adapter.AddAdjustmentLayer(false).Returns(_ =>
            {
                core.Layers.Add(Layer("New"));
                core.RaiseLayersUpdated();
                return true;
            });
            viewModel.AddAdjustmentsLayerCommand.Execute(null);

            Assert.Equal("New", list.LayersList[0].Layer.Name);
            // The new layer is at the top, view 0 and core 2, and as an adjustment it enables
            // luma.
            Assert.Equal(0, list.SelectedLayerIndex);
            Assert.Equal(2, core.Selected);
            Assert.True(viewModel.IsLumaEnabled);
        }

        [Fact]
        public void LayerSupportLogic_NeedsAWritableDocumentAndEditablePrimaryVariant()
        {
            ICaptureOneDocument? document = null;
            var editable = true;
            // The lambdas close over document and editable, so the asserts below change them
            // between calls; a null document makes both checks false.
            var logic = new LayerSupportLogicForLocalAdjustmentsTool(() => document!, _ => editable);

            Assert.False(logic.IsEditableBackgroundSelected());
            Assert.False(logic.CanReset());

            document = Substitute.For<ICaptureOneDocument>();
            Assert.True(logic.IsEditableBackgroundSelected());
            Assert.True(logic.CanReset());

            editable = false;
            Assert.False(logic.IsEditableBackgroundSelected());
            Assert.False(logic.CanReset());

            // A read-only document also blocks both checks, even with an editable variant.
            editable = true;
            document.IsReadonly.Returns(true);
            Assert.False(logic.IsEditableBackgroundSelected());
            Assert.False(logic.CanReset());
        }
    }
}
