/*
 * Tests the property-change notifiers and the document life-cycle notifier that hands the current
 * document, primary variant and message bus to registered parties. The notifier tests record event
 * order and senders, checking that events fire only on real changes. The life-cycle tests set a
 * document, deliver primary-variant messages and dispose, then check each callback, subscription
 * and bus hand-over.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Messaging;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.ViewModels.Notification;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void PropertyChangedNotifier_NotifiesOwnerOnlyOnChange()
        {
            var owner = new object();
            // Events are raised with the owner as sender, not the notifier.
            var notifier = new PropertyChangedNotifier(owner);
            var senders = new List<object?>();
            PropertyChangedEventHandlerCollector(notifier, senders);
            var field = 1;

            // An equal value returns false and raises nothing.
            Assert.False(notifier.NotifyIfValueChanged(1, ref field, "P"));
            Assert.True(notifier.NotifyIfValueChanged(2, ref field, "P"));
            // The getter and setter overload behaves the same way.
            Assert.True(notifier.NotifyIfValueChanged(3, () => field, v => field = v, "P"));

            Assert.Equal(3, field);
            Assert.Equal(new[] { owner, owner }, senders);
        }

        private static void PropertyChangedEventHandlerCollector(PropertyChangedNotifier argNotifier, List<object?> argSenders)
        {
            argNotifier.PropertyChanged += (s, _) => argSenders.Add(s);
        }

        [Fact]
        public void PropertyChangesNotifier_RaisesChangingBeforeChangedOnce()
        {
            var notifier = new PropertyChangesNotifier();
            var events = new List<string>();
            var field = "a";
            // Each handler records the field's value when it runs, showing changing fires before
            // the assignment and changed after it.
            notifier.PropertyChanging += (_, e) => events.Add("changing " + e.PropertyName + " " + field);
            notifier.PropertyChanged += (_, e) => events.Add("changed " + e.PropertyName + " " + field);

            notifier.NotifyIfValueChanged("b", ref field, "F");
            notifier.NotifyIfValueChanged("b", ref field, "F");
            notifier.NotifyIfValueChanged("c", field, v => field = v, "F");

            // The repeated "b" adds nothing; each real change gives one changing and changed pair.
            Assert.Equal(new[] { "changing F a", "changed F b", "changing F b", "changed F c" }, events);
        }

        [Fact]
        public void LifeCycleEventNotifier_HandsDocumentVariantAndBusToRegistered()
        {
            var variant = Substitute.For<IVariant>();
            var otherVariant = Substitute.For<IVariant>();
            var collection = Substitute.For<ICollection>();
            var document = Substitute.For<ICaptureOneDocument>();
            document.PrimarySelectedCollection.Returns(collection);
            document.PrimarySelectedCollectionSelection!.PrimaryVariant.Returns(variant);
            var bus = Substitute.For<IMessageBus>();
            var busProvider = Substitute.For<IMessageBusProvider>();
            busProvider.GetForDocument(document).Returns(bus);
            // The dispatcher runs each action at once, so callbacks complete before the next line.
            var notifier = new LifeCycleEventNotifier(busProvider, a => a());

            var documents = new List<ICaptureOneDocument?>();
            var variants = new List<IVariant?>();
            var busDependent = Substitute.For<IDocumentMessageBusDependent>();
            var subscriber = Substitute.For<IIdentifiable>();
            var disposed = 0;
            notifier.RegisterDocumentChanged(documents.Add);
            notifier.RegisterPrimaryVariantChanged(variants.Add);
            notifier.RegisterDocumentMessageBusChanged(busDependent);
            notifier.RegisterForMessages(subscriber);
            notifier.RegisterDispose(() => disposed++);

            // SetDocument takes the primary variant of the document's primary selection.
            notifier.SetDocument(document);
            ((IHandleMessage<PrimaryVariantChangedMessage>)notifier).Handle(new PrimaryVariantChangedMessage(Substitute.For<ICollection>(), null));
            ((IHandleMessage<PrimaryVariantChangedMessage>)notifier).Handle(new PrimaryVariantChangedMessage(collection, otherVariant));
            notifier.Dispose();

            // A null entry comes before the document, and the variants start with null as well.
            Assert.Equal(new[] { null, document }, documents);
            Assert.Equal(new[] { null, variant, otherVariant }, variants);
            // The bus goes from null to the document's bus on SetDocument and back to null on
            // Dispose.
            busDependent.Received(1).SetMessageBus(null, bus);
            busDependent.Received(1).SetMessageBus(bus, null);
            // Subscriptions made for the document are undone on Dispose.
            bus.Received(1).SubscribeAll(subscriber);
            bus.Received(1).UnsubscribeAll(subscriber);
            bus.Received(1).Subscribe<PrimaryVariantChangedMessage>(notifier);
            bus.Received(1).Unsubscribe<PrimaryVariantChangedMessage>(notifier);
            Assert.Equal(1, disposed);
        }

        [Fact]
        public void LifeCycleEventNotifier_RegisterSortsByInterface()
        {
            var notifier = new LifeCycleEventNotifier(Substitute.For<IMessageBusProvider>(), a => a());
            // One substitute implementing both interfaces checks that Register hooks up each
            // interface.
            var dependent = Substitute.For<IDocumentDependent, IDisposable>();

            notifier.Register(dependent);
            notifier.Dispose();

            // Dispose clears the document and disposes the registered object.
            dependent.Received(1).SetDocument(null);
            ((IDisposable)dependent).Received(1).Dispose();
            // A null bus provider is rejected at construction.
            Assert.Throws<ArgumentNullException>(() => new LifeCycleEventNotifier(null!, a => a()));
        }
    }
}
