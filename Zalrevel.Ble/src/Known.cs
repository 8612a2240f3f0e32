/*
 * Builds process-wide lookup tables of BLE service names and characteristic definitions by
 * reflecting over types marked with ServiceDefinition. For each marked type, the service name and
 * id are read from static fields named by the attribute, and every public field holding a
 * CharacteristicAccessService is tied to that service id and registered. Both tables start with a
 * Guid.Empty entry for unknown items. Only read-only views of them are public, and these show
 * later additions. LoadLocalServiceDefinitionsIfNeeded scans this library's own assembly once, and
 * callers can add other assemblies through the ReadServiceDefinitions methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    public static class Known
    {
        /// <summary>
        /// Keyed by characteristic id, and the first definition registered for an id wins, so later
        /// ones with the same id are ignored.
        /// </summary>
        private static readonly Dictionary<Guid, CharacteristicAccessService> InternalCharacteristics = new Dictionary<Guid, CharacteristicAccessService>()
        {
            { Guid.Empty, new UnknownCharacteristic() }
        };

        public static ReadOnlyDictionary<Guid, CharacteristicAccessService> Characteristics { get; } = new ReadOnlyDictionary<Guid, CharacteristicAccessService>(InternalCharacteristics);

        private static void AddCharacteristicsIfNeeded(Guid serviceId, Type serviceType)
        {
            var characteristicDefinitions = GetCharacteristicDefinitionsInService(serviceId, serviceType);
            foreach (var characteristicDefinition in characteristicDefinitions)
            {
                characteristicDefinition.SetServiceInformation(serviceId);
                AddCharacteristicIfNeeded(characteristicDefinition);
            }
        }

        private static void AddCharacteristicIfNeeded(CharacteristicAccessService characteristicDefinition)
        {
            if (!InternalCharacteristics.ContainsKey(characteristicDefinition.CharacteristicId))
            {
                InternalCharacteristics.Add(characteristicDefinition.CharacteristicId, characteristicDefinition);

                Logger.Trace($"Added characteristic definition : {characteristicDefinition.CharacteristicName} ({characteristicDefinition.CharacteristicId})", tag: LoggingFlags.KnownServicesAndCharacteristics);
            }
        }

        private static IEnumerable<CharacteristicAccessService> GetCharacteristicDefinitionsInService(Guid serviceId, Type serviceType)
        {
            // Fields are read with GetValue(null), that is, as static fields, and only values that
            // are CharacteristicAccessService are yielded, so other fields of the type are passed
            // over.
            var serviceFields = serviceType.GetFields();
            foreach (var serviceInfo in serviceFields)
            {
                var characteristicDefinition = serviceInfo.GetValue(null) as CharacteristicAccessService;
                if (characteristicDefinition != null)
                {
                    characteristicDefinition.SetServiceInformation(serviceId);
                    yield return characteristicDefinition;
                }
            }
        }

        private static readonly Dictionary<Guid, string> InternalServices = new Dictionary<Guid, string>()
        {
            { Guid.Empty, "Unknown Service" }
        };

        public static ReadOnlyDictionary<Guid, string> Services { get; } = new ReadOnlyDictionary<Guid, string>(InternalServices);

        private static bool _isLocalServiceDefinitionsLoaded;

        public static void ReadServiceDefinitionsInAssemblyOf<T>(T caller)
        {
            var assembly = AssemblyHelper.GetAssemblyOf(caller);
            ReadServiceDefinitionsInAssembly(assembly);
        }

        /// <summary>
        /// Each (attribute, type) pair found is handled by AddServiceIfNeeded; the count is logged
        /// before any is added.
        /// </summary>
        public static void ReadServiceDefinitionsInAssembly(Assembly assembly)
        {
            var serviceDefinitions = assembly.GetTypesWithAttribute<ServiceDefinition>().ToList();
            Logger.Trace($"Found {serviceDefinitions.Count()} services definitions in assembly {assembly}", tag: LoggingFlags.KnownServicesAndCharacteristics);
            foreach (var (serviceDefinition, serviceType) in serviceDefinitions)
            {
                AddServiceIfNeeded(serviceDefinition, serviceType);
            }
        }

        private static void AddServiceIfNeeded(ServiceDefinition serviceDefinition, Type serviceType)
        {
            var nameField = serviceType.GetField(serviceDefinition.NameField);
            // A missing, non-string or blank name field logs a warning and skips the whole type,
            // so none of its characteristics are registered.
            if (!(nameField?.GetValue(null) is string serviceName) || string.IsNullOrWhiteSpace(serviceName))
            {
                Logger.Warn("Error while reading service definition of " + serviceType.FullName + " : Could not read field '" + serviceDefinition.NameField + "'", tag: LoggingFlags.KnownServicesAndCharacteristics);
                return;
            }

            var idField = serviceType.GetField(serviceDefinition.IdField);
            var serviceId = idField == null ? Guid.Empty : (Guid)idField.GetValue(null)!;
            // Guid.Empty is refused because it is the key of the unknown-service entry.
            if (serviceId == Guid.Empty)
            {
                Logger.Warn("Error while reading service definition of " + serviceType.FullName + " : Could not read field '" + serviceDefinition.IdField + "'", tag: LoggingFlags.KnownServicesAndCharacteristics);
                return;
            }

            // An id already known keeps its first name, but the characteristics below are still
            // read, so a second type with the same id can add new ones.
            if (!InternalServices.ContainsKey(serviceId))
            {
                Logger.Trace($"Added service definition : {serviceName} ({serviceId})", tag: LoggingFlags.KnownServicesAndCharacteristics);
                InternalServices.Add(serviceId, serviceName);
            }

            AddCharacteristicsIfNeeded(serviceId, serviceType);
        }

        internal static void LoadLocalServiceDefinitionsIfNeeded()
        {
            if (_isLocalServiceDefinitionsLoaded)
                return;

            // The flag is set before the read, so any later call returns at once, even if the read
            // threw.
            _isLocalServiceDefinitionsLoaded = true;
            ReadServiceDefinitionsInAssembly(typeof(Known).Assembly);
        }
    }
}
