/*
 * Tracks the current document and its primary variant and pushes both to registered dependents.
 * Objects register either by interface through Register or through the typed Register methods;
 * each receives the current state at once and later updates whenever SetDocument is called.
 * Message-bus dependents and message subscribers are moved from the old document's bus to the new
 * one, and the notifier subscribes itself to primary-variant messages on the document bus only
 * while a document is set and at least one variant dependent exists. Dispose detaches everything
 * from the bus and disposes what was registered for disposal.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.Core;
using GARTARO.C1.Core.Messaging;
using GARTARO.C1.Core.Messaging.ModelMessages;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Messaging;
using GARTARO.C1.Localization;

namespace GARTARO.C1.ViewModels.Notification
{
    /// <summary>This class is responsible of notifying height-level model changes.
    /// <para/><br/>
    /// This includes:
    /// - Change of document
    /// - Change of variant
    /// </summary>
    public sealed class LifeCycleEventNotifier : ILifeCycleEventNotifier, ILifeCycleRegistrationService,
                                                 IHandleMessage<PrimaryVariantChangedMessage>
    {
        /// <summary>
        /// Only the bus provider is checked for null; mainThreadDispatch is used later to run
        /// primary-variant updates that arrive as messages.
        /// </summary>
        public LifeCycleEventNotifier(IMessageBusProvider messageBusProvider, Action<Action> mainThreadDispatch)
        {
            if (messageBusProvider == null) throw new ArgumentNullException(nameof(messageBusProvider));

            m_messageBusProvider = messageBusProvider;
            m_mainThreadDispatch = mainThreadDispatch;
        }

        private readonly IMessageBusProvider m_messageBusProvider;
        private readonly Action<Action>      m_mainThreadDispatch;
        private          ICaptureOneDocument? m_document;

        private IVariant? m_variant;

        /// <summary>
        /// Captured when the instance is constructed, so the thread checks below compare against
        /// the constructing thread's dispatcher; a mismatch is only logged and the call continues.
        /// </summary>
        private readonly System.Windows.Threading.Dispatcher m_dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        /// <summary>
        /// True while this instance is subscribed to PrimaryVariantChangedMessage on the current
        /// document's bus; prevents a second subscription.
        /// </summary>
        private bool m_subscribedForVariantChanged;

        /// <summary>
        /// None of these lists rejects duplicates, so an object registered twice is stored and
        /// notified twice.
        /// </summary>
        private readonly List<IDocumentDependent>             m_documentDependents         = new();
        private readonly List<IPrimaryVariantDependent>       m_primaryVariantDependents   = new();
        private readonly List<IDocumentMessageBusDependent>   m_documentMessageBusDependents= new();
        private readonly List<IIdentifiable>                  m_messageSubscribers         = new();
        private readonly DisposableComposite                  m_disposer                   = new();

        public void SetDocument(ICaptureOneDocument? argDocument)
        {
            // Order matters! - First MessageBus is set on self, this involves unsubscribing from the old bus
            // then it is set on all other dependents - but don't unsubscribe, because all dependents have now 
            // their new (probably null) bus. 
            UpdateMessageBusses(m_document, argDocument);
            // Still sees the old m_document, so it must run before the assignment below; it also
            // clears the subscription flag so the subscribe call at the end can attach to the new
            // bus.
            UnsubscribeSelf();

            if(!m_dispatcher.CheckAccess())
            {
                Log.LogLineAndDebugFail("WARNING: Method called on a background thread and it shouldn't: " + Environment.StackTrace);
            }

            foreach (var documentDependent in m_documentDependents)
            {
                documentDependent.SetDocument(argDocument);
            }

            m_document = argDocument;
            // Notifies variant dependents only if the new document's primary variant differs from
            // the stored one; for example, switching from no document to no document sends
            // nothing.
            OnPrimaryVariantChanged(m_document?.PrimaryVariantOrNull());
            SubscribeForVariantChanged();
        }

        /// <summary>
        /// An object implementing several of the interfaces is entered in every matching list, e.g.
        /// a document dependent that is also IDisposable gets the document now and is disposed by
        /// Dispose.
        /// </summary>
        public void Register(object? argToRegister)
        {
            var isRegistered = false;
            if (argToRegister is IDocumentDependent documentDependent)
            {
                this.RegisterDocumentChanged(documentDependent);
                isRegistered = true;
            }

            if (argToRegister is IPrimaryVariantDependent primaryVariantDependent)
            {
                this.RegisterPrimaryVariantChanged(primaryVariantDependent);
                isRegistered = true;
            }

            if (argToRegister is IIdentifiable identifiableSubscriber)
            {
                this.RegisterForMessages(identifiableSubscriber);
                isRegistered = true;
            }

            if (argToRegister is IDisposable disposable)
            {
                this.RegisterDispose(disposable);
                isRegistered = true;
            }

            if (argToRegister is IDocumentMessageBusDependent documentMessageBusDependent)
            {
                this.RegisterDocumentMessageBusChanged(documentMessageBusDependent);
                isRegistered = true;
            }

            // Logged when no interface matched; the object is then not stored anywhere.
            if (!isRegistered)
            {
                Log.LogLineAndDebugFail("Nothing registered for " + argToRegister!.GetType().FullName + ". Seems not to be relevant, or maybe missing implementation of relevant interface");
            }
        }

        public void RegisterDocumentChanged(Action<ICaptureOneDocument?> argDocumentChangedCallback)
        {
            RegisterDocumentChanged(new DocumentDependentAction(argDocumentChangedCallback));
        }

        /// <summary>
        /// Each dependent gets the current document, possibly null, before it is stored, so a late
        /// registrant starts in step with earlier ones.
        /// </summary>
        public void RegisterDocumentChanged(params IDocumentDependent[] argDocumentDependents)
        {
            if(!m_dispatcher.CheckAccess())
            {
                Log.LogLineAndDebugFail("WARNING: Method called on a background thread and it shouldn't: " + Environment.StackTrace);
            }

            foreach (var subscriber in argDocumentDependents)
            {
                subscriber.SetDocument(m_document);
            }

            m_documentDependents.AddRange(argDocumentDependents);
        }

        public void RegisterPrimaryVariantChanged(Action<IVariant?> argPrimaryVariantChangedCallback)
        {
            RegisterPrimaryVariantChanged(new PrimaryVariantDependentAction(argPrimaryVariantChangedCallback));
        }

        public void RegisterPrimaryVariantChanged(params IPrimaryVariantDependent[] argPrimaryVariantDependents)
        {
            // Read from the document rather than from m_variant, so a new dependent sees the
            // document's current primary variant.
            var primaryVariant = m_document.PrimaryVariantOrNull();
            foreach (var dependent in argPrimaryVariantDependents)
            {
                dependent.SetPrimaryVariant(primaryVariant);
            }

            m_primaryVariantDependents.AddRange(argPrimaryVariantDependents);
            // Adding the first variant dependent may be what enables the bus subscription when a
            // document is already set.
            SubscribeForVariantChanged();
        }

        public void RegisterDocumentMessageBusChanged(params IDocumentMessageBusDependent[] argDependents)
        {
            // must have document set before being able to query document bus
            if (m_document != null)
            {
                var newBus = m_messageBusProvider.GetForDocument(m_document);
                foreach (var subscriber in argDependents)
                {
                    // Null is passed as the old bus because these dependents were not attached to
                    // any bus yet; with no document they get their first bus on the next
                    // SetDocument through UpdateMessageBusses.
                    subscriber.SetMessageBus(null /*old Bus*/, newBus /*new Bus*/);
                }
            }

            m_documentMessageBusDependents.AddRange(argDependents);
        }


        public void RegisterForMessages(params IIdentifiable[] argSubsribers)
        {
            // must have document set before being able to query document bus
            if (m_document != null)
            {
                var bus = m_messageBusProvider.GetForDocument(m_document);
                foreach (var subscriber in argSubsribers)
                {
                    // When the bus is null nothing is subscribed now; the subscribers are still
                    // stored and are subscribed by UpdateMessageBusses on the next SetDocument.
                    bus?.SubscribeAll(subscriber);
                }
            }

            m_messageSubscribers.AddRange(argSubsribers);
        }

        public void RegisterDispose(Action argDisposeAction)
        {
            // Registered actions and disposables are held in the composite until Dispose.
            m_disposer.Add(argDisposeAction);
        }

        public void RegisterDispose(params IDisposable[] argDisposables)
        {
            m_disposer.Add(argDisposables);
        }


        /// <summary>
        /// A fixed Guid, so the bus sees the same identity each time the notifier subscribes or
        /// unsubscribes.
        /// </summary>
        Guid IIdentifiable.Id => Guid.Parse("3F6EF166-2177-4DC2-A832-23B36A358007");
        
        private void UnsubscribeSelf()
        {
            // Without a document there is no bus to leave, and the subscription flag is left as it
            // is.
            if (m_document != null)
            {
                var bus = m_messageBusProvider.GetForDocument(m_document);
                bus?.Unsubscribe<PrimaryVariantChangedMessage>(this);

                m_subscribedForVariantChanged = false;
            }
        }

        private void SubscribeForVariantChanged()
        {
            // Subscribes only once both a document and a variant dependent exist; whichever
            // arrives second, via SetDocument or RegisterPrimaryVariantChanged, triggers it.
            if (m_subscribedForVariantChanged || m_document == null || m_primaryVariantDependents.Count == 0) return;

            var documentBus = m_messageBusProvider.GetForDocument(m_document);
            if (documentBus == null)
            {
                Log.LogLineAndDebugFail("A bus is expected to have been registered for all documents!");
                return;
            }

            documentBus.Subscribe<PrimaryVariantChangedMessage>(this);
            m_subscribedForVariantChanged = true;
        }

        private void OnPrimaryVariantChanged(IVariant? argNewPrimaryVariant)
        {
            // Comparing interface references with == is a reference comparison, so only a
            // different variant object reaches the dependents.
            if (m_variant == argNewPrimaryVariant) return;

            m_variant = argNewPrimaryVariant;
            foreach (var dependent in m_primaryVariantDependents)
            {
                dependent.SetPrimaryVariant(argNewPrimaryVariant);
            }
        }

        private void UpdateMessageBusses(ICaptureOneDocument? argOldDocument, ICaptureOneDocument? argNewDocument)
        {
            // Either bus is null when its document is null; dependents get both so they can detach
            // from one and attach to the other.
            var oldBus = argOldDocument != null ? m_messageBusProvider.GetForDocument(argOldDocument) : null;
            var newBus = argNewDocument != null ? m_messageBusProvider.GetForDocument(argNewDocument) : null;

            foreach (var dependent in m_documentMessageBusDependents)
            {
                dependent.SetMessageBus(oldBus, newBus);
            }

            // unsubscribe not subscribed object is ok 
            foreach (var subscriber in m_messageSubscribers)
            {
                oldBus?.UnsubscribeAll(subscriber);
                newBus?.SubscribeAll(subscriber);
            }
        }

        public void Dispose()
        {
            if(!m_dispatcher.CheckAccess())
            {
                Log.LogLineAndDebugFail("WARNING: Method called on a background thread and it shouldn't: " + Environment.StackTrace);
            }

            // Passing null as the new document moves every bus dependent and subscriber off the
            // current bus without attaching them elsewhere.
            UpdateMessageBusses(m_document, null);
            UnsubscribeSelf();

            m_documentDependents.Clear();
            m_primaryVariantDependents.Clear();
            m_documentMessageBusDependents.Clear();
            m_messageSubscribers.Clear();
            m_disposer.Dispose();
        }
        
        void IHandleMessage<PrimaryVariantChangedMessage>.Handle(PrimaryVariantChangedMessage argMessage)
        {
            // Messages about any collection other than the current document's primary selected
            // collection are ignored; with no document set the comparison is against null.
            if (argMessage.Collection != m_document?.PrimarySelectedCollection) return;
            // The update runs through the delegate given at construction instead of directly on
            // the thread that delivered the message.
            m_mainThreadDispatch(() => OnPrimaryVariantChanged(argMessage.NewPrimary));
        }

        /// <summary>
        /// Adapts a plain callback to IDocumentDependent so RegisterDocumentChanged(Action) can
        /// reuse the list-based registration path.
        /// </summary>
        private class DocumentDependentAction : IDocumentDependent
        {
            private readonly Action<ICaptureOneDocument?> m_setDocument;

            public DocumentDependentAction(Action<ICaptureOneDocument?> argSetDocument)
            {
                m_setDocument = argSetDocument;
            }

            public void SetDocument(ICaptureOneDocument? argDocument)
            {
                m_setDocument(argDocument);
            }
        }

        /// <summary>
        /// IPrimaryVariantDependent implementation for use with Action&lt;IVariant&gt;
        /// </summary>
        private class PrimaryVariantDependentAction : IPrimaryVariantDependent
        {
            /// <summary>
            /// Invoked with each new primary variant, including null when there is none.
            /// </summary>
            private readonly Action<IVariant?> m_setPrimaryVariant;

            public PrimaryVariantDependentAction(Action<IVariant?> argSetPrimaryVariant)
            {
                m_setPrimaryVariant = argSetPrimaryVariant;
            }

            public void SetPrimaryVariant(IVariant? argPrimaryVariant)
            {
                m_setPrimaryVariant(argPrimaryVariant);
            }
        }
    }
}
