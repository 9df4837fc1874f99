// --------------------------------------------------------------------------------------------------------------------
// <summary>
//   Defines the AbstractControlDescriptionProvider type.
// </summary>
// --------------------------------------------------------------------------------------------------------------------

namespace LorsaNor
{
    using System;
    using System.Collections.Concurrent;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Defines the <see cref="AbstractControlDescriptionProvider{LorsaNorForm,Form}"/>.
    /// </summary>
    /// <typeparam name="LorsaNorForm">
    /// The abstract form type seen by the designer.
    /// </typeparam>
    /// <typeparam name="Form">
    /// The concrete form type used in its place.
    /// </typeparam>
    public class AbstractControlDescriptionProvider<LorsaNorForm, Form> : TypeDescriptionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractControlDescriptionProvider{LorsaNorForm,Form}"/> class.
        /// </summary>
        public AbstractControlDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(LorsaNorForm)))
        {
        }

        /// <summary>
        /// The GetReflectionType.
        /// </summary>
        /// <param name="objectType">
        /// The objectType.
        /// </param>
        /// <param name="instance">
        /// The instance.
        /// </param>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public override Type GetReflectionType(Type objectType, object instance)
        {
            // Exact type match only: a type derived from the abstract form is not redirected here
            // and resolves through the base provider.
            if (objectType == typeof(LorsaNorForm))
            {
                return typeof(Form);
            }

            // Any type other than the abstract form falls through to the reflection type of the
            // provider captured at construction, so designer behaviour is unchanged for those
            // types.
            return base.GetReflectionType(objectType, instance);
        }

        /// <summary>
        /// The CreateInstance.
        /// </summary>
        /// <param name="provider">
        /// The provider.
        /// </param>
        /// <param name="objectType">
        /// The objectType.
        /// </param>
        /// <param name="argTypes">
        /// The argTypes.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            if (objectType == typeof(LorsaNorForm))
            {
                // Only the type is swapped; argTypes and args pass through unchanged, so the
                // concrete form needs a constructor matching whatever the designer supplies.
                objectType = typeof(Form);
            }

            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }

    /// <summary>
    /// The ladr lib gui_ caching.
    /// </summary>
    public static class LorsaNor_Caching
    {
        /// <summary>
        /// The timeline image cache.
        /// </summary>
        private static ConcurrentDictionary<string, Bitmap> TimelineImageCache = new ConcurrentDictionary<string, Bitmap>();

        /// <summary>
        /// The get timeline image.
        /// </summary>
        /// <param name="GUID">
        /// The gu id.
        /// </param>
        /// <returns>
        /// The <see cref="Bitmap"/>.
        /// </returns>
        public static Bitmap GetTimelineImage(string GUID)
        {
            Bitmap returnBitmap = null;
            // A null identifier makes TryGetValue throw ArgumentNullException rather than return a
            // miss.
            if (TimelineImageCache.TryGetValue(GUID, out returnBitmap))
            {
                return returnBitmap;
            }

            // A miss returns null, so callers must render and store the image themselves.
            return null;
        }

        /// <summary>
        /// The set timeline image.
        /// </summary>
        /// <param name="GUID">
        /// The gu id.
        /// </param>
        /// <param name="RenderedTimeline">
        /// The rendered timeline.
        /// </param>
        public static void SetTimelineImage(string GUID, Bitmap RenderedTimeline)
        {
            // Indexer assignment adds or silently replaces the entry for this identifier; a bitmap
            // it replaces is dropped from the cache without being disposed. A null key throws
            // ArgumentNullException.
            TimelineImageCache[GUID] = RenderedTimeline;
        }

        /// <summary>
        /// Clears the timeline image cache.
        /// </summary>
        public static void Clear()
        {
            // Removes every entry but disposes none of the bitmaps; any caller still holding one
            // keeps a usable image.
            TimelineImageCache.Clear();            
        }
    }
}
