using System;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers
{
    /// <summary>
    /// Factory class to generate a file output device that matches the specified file type.
    /// </summary>
    internal static class FileSaverFactory
    {
        /// <summary>
        /// Create a file output device that matches the specified file type.
        /// </summary>
        /// <param name="fileType">The file type.</param>
        /// <returns>A file output device that matches the specified file type.</returns>
        /// <exception cref="FatalApplicationException">
        /// If the file output device fails to create an instance.
        /// </exception>
        public static BaseFileSaver Create(string fileType)
        {
            // Resolves the saver class through the mapping service and creates it by reflection,
            // so every saver needs a public parameterless constructor.
            BaseFileSaver fileSaver = null;
            try
            {
                // Obtain information from the map
                string fileSaverClassInfo = MappingService.GetProperty(MappingCategory.FileSaver, fileType);

                // Type.GetType returns null for a name it cannot resolve, and CreateInstance then
                // throws; this is reported as FatalApplicationException.
                Type fileSaverClass = Type.GetType(fileSaverClassInfo);
                fileSaver = (BaseFileSaver)Activator.CreateInstance(fileSaverClass);
            }
            catch (MappingServiceException ex)
            {
                // Both mapping and reflection failures are treated as fatal, not as per-file I/O
                // errors.
                throw new FatalApplicationException(ex);
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }

            return fileSaver;
        }
    }
}
