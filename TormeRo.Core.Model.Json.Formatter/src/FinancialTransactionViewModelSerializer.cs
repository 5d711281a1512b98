/*
 * Converts FinancialTransaction objects to and from JSON through the project's formatter
 * interfaces. Serialize goes through a fixed sequence of JSON property names and asks the
 * serialization context whether each one may be written. For referenced models and child
 * collections that are not already in memory, it may load them on demand, store them back on the
 * object and write them, or report the miss to the context. Deserialize reads one JSON object
 * token by token into a new FinancialTransaction. It sends each known property name to a typed
 * read, skips unknown names, and hands the rest of the object to another formatter when a $type
 * property binds to a different type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
  /// <summary>
  /// Apart from the ModelSerializationBinder held in m_binder, the class keeps no state between
  /// calls. Serialize and Deserialize work only on the writer, reader, object and context they are
  /// given.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class FinancialTransactionViewModelSerializer : IJsonViewModelTypeFormatter, IViewModelTypeFormatter
  {
    /// <summary>
    /// Returns the exact FinancialTransaction type. Deserialize compares a bound $type against this
    /// same type to decide whether to keep reading the object itself or to delegate to another
    /// formatter.
    /// </summary>
    public System.Type HandlesType => typeof(Core.Model.Acts.FinancialTransaction);

    /// <summary>
    /// Writes only the properties of the transaction. No WriteStartObject or WriteEndObject call is
    /// made here, so the caller must open the JSON object before this call and close it afterwards.
    /// Properties appear in the output in the order of the blocks below. Every write goes through
    /// context.JsonContext.WritePropertyUtil with the same context and false as the last argument.
    /// </summary>
    public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
    {
      // A null object is rejected with ArgumentNullException before the cast, so the error names
      // the argument instead of failing later on a member access.
      if (o == null) throw new ArgumentNullException(nameof(o));
      Core.Model.Acts.FinancialTransaction data = null;
      try
      {
        // Any other runtime type makes this cast throw InvalidCastException. The catch rewraps it
        // as an ArgumentException that reports the actual and expected types and keeps the cast
        // error as the inner exception. Instances of subclasses pass the cast and are written with
        // these same properties.
        data = (Core.Model.Acts.FinancialTransaction)o;
      }
      catch (Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Core.Model.Acts.FinancialTransaction)}", e); }
      // Each block is gated by ShouldSerialize with its JSON name. A name the context rejects is
      // neither written nor loaded, and that includes the on-demand loads further down.
      if (context.ShouldSerialize("amount"))
      {
        // Nullable values are written only when they hold a value. A missing amount leaves the
        // property out of the output entirely rather than writing a JSON null, and the same holds
        // for every HasValue check below.
        if (!data.Amount.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "amount", data.Amount, context, false);
      }
      // The currency key and the currencyModel object are independent properties. When both are
      // allowed and present, the output carries both the key and the full model.
      if (context.ShouldSerialize("currency"))
      {
        if (!data.CurrencyKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "currency", data.CurrencyKey, context, false);
      }
      // This is the load-or-miss pattern used for every referenced model. If the object is already
      // in memory it is written directly. Otherwise a load is attempted only under the conditions
      // checked below, and on success the loaded value is written in the same place.
      if (context.ShouldSerialize("currencyModel"))
      {
        if (data.Currency == null)
        {
          // A load needs a key to follow and the context's consent through ShouldForceLoad.
          // ShouldForceLoad receives the transaction's own Key, not CurrencyKey. If either check
          // fails, currencyModel is silently left out and no miss is registered.
          if (data.CurrencyKey.HasValue && context.ShouldForceLoad("currencyModel", data.Key))
          {
            Core.Model.DataTypes.Concept __currencyModel = null;
            // LoadProperty is asked by the CLR property name "Currency", while the JSON name is
            // currencyModel. Every load in this method passes loadFast: false.
            __currencyModel = data.LoadProperty<Core.Model.DataTypes.Concept>("Currency", loadFast: false);
            // A null load result does not throw. The else branch passes the JSON name and the
            // transaction key to RegisterMissTarget and writes nothing for this property.
            if (__currencyModel != null)
            {
              // The loaded concept is assigned back onto data before it is written. Serialize
              // therefore changes the object it was given, and later reads of Currency on that
              // object return the loaded value.
              data.Currency = __currencyModel;
              context.JsonContext.WritePropertyUtil(w, "currencyModel", data.Currency, context, false);
            }
            else context.RegisterMissTarget("currencyModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "currencyModel", data.Currency, context, false);
      }
      // Exchange rates are plain floats with no missing state. They are written whenever the
      // context allows, including a value of zero.
      if (context.ShouldSerialize("creditExchange"))
      {
        context.JsonContext.WritePropertyUtil(w, "creditExchange", data.CreditExchangeRate, context, false);
      }
      if (context.ShouldSerialize("debitExchange"))
      {
        context.JsonContext.WritePropertyUtil(w, "debitExchange", data.DebitExchangeRate, context, false);
      }
      // IsNegated is a plain bool, so false is written as well as true. A reader cannot tell an
      // unset flag from an explicit false.
      if (context.ShouldSerialize("isNegated"))
      {
        context.JsonContext.WritePropertyUtil(w, "isNegated", data.IsNegated, context, false);
      }
      // The template key follows the same rule as the other nullable keys: it is written only when
      // present.
      if (context.ShouldSerialize("template"))
      {
        if (!data.TemplateKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context, false);
      }
      if (context.ShouldSerialize("templateModel"))
      {
        if (data.Template == null)
        {
          // The template load is gated by TemplateKey and by ShouldForceLoad with the
          // transaction's Key. The loaded TemplateDefinition is fetched by the CLR name
          // "Template".
          if (data.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", data.Key))
          {
            Core.Model.DataTypes.TemplateDefinition __templateModel = null;
            __templateModel = data.LoadProperty<Core.Model.DataTypes.TemplateDefinition>("Template", loadFast: false);
            if (__templateModel != null)
            {
              // As with currency, the loaded template is stored on the transaction before writing,
              // so the caller's object keeps it after Serialize returns.
              data.Template = __templateModel;
              context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
            }
            else context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
      }
      // The time fields are written from their Xml string forms, not from date values. A null
      // string leaves the property out of the output.
      if (context.ShouldSerialize("actTime"))
      {
        if (data.ActTimeXml == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "actTime", data.ActTimeXml, context, false);
      }
      if (context.ShouldSerialize("startTime"))
      {
        if (data.StartTimeXml == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "startTime", data.StartTimeXml, context, false);
      }
      if (context.ShouldSerialize("stopTime"))
      {
        if (data.StopTimeXml == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "stopTime", data.StopTimeXml, context, false);
      }
      // The six concept keys below are written in the same order as their model blocks further
      // down, each only when its nullable Guid has a value.
      if (context.ShouldSerialize("classConcept"))
      {
        if (!data.ClassConceptKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context, false);
      }
      if (context.ShouldSerialize("moodConcept"))
      {
        if (!data.MoodConceptKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "moodConcept", data.MoodConceptKey, context, false);
      }
      if (context.ShouldSerialize("reasonConcept"))
      {
        if (!data.ReasonConceptKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "reasonConcept", data.ReasonConceptKey, context, false);
      }
      if (context.ShouldSerialize("obsoletionReason"))
      {
        if (!data.ObsoletionReasonKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "obsoletionReason", data.ObsoletionReasonKey, context, false);
      }
      if (context.ShouldSerialize("statusConcept"))
      {
        if (!data.StatusConceptKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context, false);
      }
      if (context.ShouldSerialize("typeConcept"))
      {
        if (!data.TypeConceptKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context, false);
      }
      // The six concept-model blocks follow the currency pattern. Each one checks its own key
      // (here ClassConceptKey), loads by the matching CLR property name, and registers a miss
      // under its own JSON name.
      if (context.ShouldSerialize("classConceptModel"))
      {
        if (data.ClassConcept == null)
        {
          if (data.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", data.Key))
          {
            Core.Model.DataTypes.Concept __classConceptModel = null;
            __classConceptModel = data.LoadProperty<Core.Model.DataTypes.Concept>("ClassConcept", loadFast: false);
            if (__classConceptModel != null)
            {
              data.ClassConcept = __classConceptModel;
              context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
            }
            else context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
      }
      if (context.ShouldSerialize("moodConceptModel"))
      {
        if (data.MoodConcept == null)
        {
          // The mood concept load is gated by MoodConceptKey, and a successful load fills
          // MoodConcept on the transaction.
          if (data.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", data.Key))
          {
            Core.Model.DataTypes.Concept __moodConceptModel = null;
            __moodConceptModel = data.LoadProperty<Core.Model.DataTypes.Concept>("MoodConcept", loadFast: false);
            if (__moodConceptModel != null)
            {
              data.MoodConcept = __moodConceptModel;
              context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);
            }
            else context.RegisterMissTarget("moodConceptModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);
      }
      if (context.ShouldSerialize("reasonConceptModel"))
      {
        if (data.ReasonConcept == null)
        {
          if (data.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", data.Key))
          {
            Core.Model.DataTypes.Concept __reasonConceptModel = null;
            __reasonConceptModel = data.LoadProperty<Core.Model.DataTypes.Concept>("ReasonConcept", loadFast: false);
            if (__reasonConceptModel != null)
            {
              data.ReasonConcept = __reasonConceptModel;
              context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);
            }
            else context.RegisterMissTarget("reasonConceptModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);
      }
      // In this block the JSON name is obsoletionReasonModel, the in-memory property is
      // ObsoletionReasonConcept and the key is ObsoletionReasonKey. Keep all three paired when
      // editing, because the name used in LoadProperty must match the CLR property.
      if (context.ShouldSerialize("obsoletionReasonModel"))
      {
        if (data.ObsoletionReasonConcept == null)
        {
          if (data.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", data.Key))
          {
            Core.Model.DataTypes.Concept __obsoletionReasonModel = null;
            __obsoletionReasonModel = data.LoadProperty<Core.Model.DataTypes.Concept>("ObsoletionReasonConcept", loadFast: false);
            if (__obsoletionReasonModel != null)
            {
              data.ObsoletionReasonConcept = __obsoletionReasonModel;
              context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);
            }
            else context.RegisterMissTarget("obsoletionReasonModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);
      }
      if (context.ShouldSerialize("statusConceptModel"))
      {
        if (data.StatusConcept == null)
        {
          // The status and type concept blocks differ from the earlier ones only in the key
          // checked and the CLR name passed to LoadProperty.
          if (data.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", data.Key))
          {
            Core.Model.DataTypes.Concept __statusConceptModel = null;
            __statusConceptModel = data.LoadProperty<Core.Model.DataTypes.Concept>("StatusConcept", loadFast: false);
            if (__statusConceptModel != null)
            {
              data.StatusConcept = __statusConceptModel;
              context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
            }
            else context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
      }
      if (context.ShouldSerialize("typeConceptModel"))
      {
        if (data.TypeConcept == null)
        {
          if (data.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", data.Key))
          {
            Core.Model.DataTypes.Concept __typeConceptModel = null;
            __typeConceptModel = data.LoadProperty<Core.Model.DataTypes.Concept>("TypeConcept", loadFast: false);
            if (__typeConceptModel != null)
            {
              data.TypeConcept = __typeConceptModel;
              context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
            }
            else context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
      }
      // For collections, a null list and an empty list are treated alike. An empty in-memory list
      // is never written as [], and it can trigger a load just as a null list does.
      if (context.ShouldSerialize("identifier"))
      {
        if (data.Identifiers == null || data.Identifiers.Count == 0)
        {
          // Collection loads depend on the transaction's own Key, not on a separate reference key.
          // A transaction without a Key never loads children and never registers a miss, so the
          // property is simply left out.
          if (data.Key.HasValue && context.ShouldForceLoad("identifier", data.Key))
          {
            List<Core.Model.DataTypes.ActIdentifier> __identifier = null;
            // ToList materialises the loaded collection so that its Count can be checked and the
            // same list can be both stored and written.
            __identifier = data.LoadCollection<Core.Model.DataTypes.ActIdentifier>("Identifiers", loadFast: false).ToList();
            // Worked case: Identifiers is empty, Key is set and ShouldForceLoad returns true. If
            // LoadCollection yields two identifiers, the property is replaced with that two-item
            // list and written. If it yields none, the miss is registered and nothing is written.
            if (__identifier.Count > 0)
            {
              data.Identifiers = __identifier;
              context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
            }
            else context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
      }
      // Relationships, policies, extensions, notes, tags, protocols and participations below all
      // repeat the identifier shape, each loaded by its CLR collection name.
      if (context.ShouldSerialize("relationship"))
      {
        if (data.Relationships == null || data.Relationships.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("relationship", data.Key))
          {
            List<Core.Model.Acts.ActRelationship> __relationship = null;
            __relationship = data.LoadCollection<Core.Model.Acts.ActRelationship>("Relationships", loadFast: false).ToList();
            if (__relationship.Count > 0)
            {
              data.Relationships = __relationship;
              context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
            }
            else context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
      }
      // Policies hold SecurityPolicyInstance items from the Security namespace, and they are
      // loaded and written under the same null-or-empty rule as the other collections.
      if (context.ShouldSerialize("policy"))
      {
        if (data.Policies == null || data.Policies.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("policy", data.Key))
          {
            List<Core.Model.Security.SecurityPolicyInstance> __policy = null;
            __policy = data.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies", loadFast: false).ToList();
            if (__policy.Count > 0)
            {
              data.Policies = __policy;
              context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
            }
            else context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
      }
      if (context.ShouldSerialize("extension"))
      {
        if (data.Extensions == null || data.Extensions.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("extension", data.Key))
          {
            List<Core.Model.DataTypes.ActExtension> __extension = null;
            __extension = data.LoadCollection<Core.Model.DataTypes.ActExtension>("Extensions", loadFast: false).ToList();
            if (__extension.Count > 0)
            {
              data.Extensions = __extension;
              context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
            }
            else context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
      }
      if (context.ShouldSerialize("note"))
      {
        if (data.Notes == null || data.Notes.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("note", data.Key))
          {
            List<Core.Model.DataTypes.ActNote> __note = null;
            __note = data.LoadCollection<Core.Model.DataTypes.ActNote>("Notes", loadFast: false).ToList();
            if (__note.Count > 0)
            {
              data.Notes = __note;
              context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
            }
            else context.RegisterMissTarget("note", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
      }
      if (context.ShouldSerialize("tag"))
      {
        if (data.Tags == null || data.Tags.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("tag", data.Key))
          {
            List<Core.Model.DataTypes.ActTag> __tag = null;
            __tag = data.LoadCollection<Core.Model.DataTypes.ActTag>("Tags", loadFast: false).ToList();
            if (__tag.Count > 0)
            {
              data.Tags = __tag;
              context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
            }
            else context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
      }
      if (context.ShouldSerialize("protocol"))
      {
        if (data.Protocols == null || data.Protocols.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("protocol", data.Key))
          {
            List<Core.Model.Acts.ActProtocol> __protocol = null;
            __protocol = data.LoadCollection<Core.Model.Acts.ActProtocol>("Protocols", loadFast: false).ToList();
            if (__protocol.Count > 0)
            {
              data.Protocols = __protocol;
              context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
            }
            else context.RegisterMissTarget("protocol", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
      }
      // Participations are the last collection. After this block, the remaining properties are
      // values or keys that are never loaded on demand.
      if (context.ShouldSerialize("participation"))
      {
        if (data.Participations == null || data.Participations.Count == 0)
        {
          if (data.Key.HasValue && context.ShouldForceLoad("participation", data.Key))
          {
            List<Core.Model.Acts.ActParticipation> __participation = null;
            __participation = data.LoadCollection<Core.Model.Acts.ActParticipation>("Participations", loadFast: false).ToList();
            if (__participation.Count > 0)
            {
              data.Participations = __participation;
              context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
            }
            else context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
      }
      // GeoTag is an object reference that is written when present and left out when null. Unlike
      // the other model references, it is never loaded on demand.
      if (context.ShouldSerialize("geo"))
      {
        if (data.GeoTag == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context, false);
      }
      // The version fields follow: previousVersion and version are nullable Guid keys, and
      // sequence is a nullable Int64, each written only when it has a value.
      if (context.ShouldSerialize("previousVersion"))
      {
        if (!data.PreviousVersionKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context, false);
      }
      if (context.ShouldSerialize("version"))
      {
        if (!data.VersionKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context, false);
      }
      if (context.ShouldSerialize("sequence"))
      {
        if (!data.VersionSequence.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context, false);
      }
      // CreationTime is written under creationTimeModel without a null check, while its string
      // form under creationTime is written only when not null. Both can appear in the same output.
      if (context.ShouldSerialize("creationTimeModel"))
      {
        context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
      }
      if (context.ShouldSerialize("creationTime"))
      {
        if (data.CreationTimeXml == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
      }
      // ObsoletionTime is nullable, so obsoletionTimeModel is omitted when it has no value, unlike
      // creationTimeModel.
      if (context.ShouldSerialize("obsoletionTimeModel"))
      {
        if (!data.ObsoletionTime.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
      }
      if (context.ShouldSerialize("obsoletionTime"))
      {
        if (data.ObsoletionTimeXml == null) { }
        else
          context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
      }
      // The creator provenance is loaded as a SecurityProvenance, gated by CreatedByKey and by
      // ShouldForceLoad with the transaction's Key.
      if (context.ShouldSerialize("createdByModel"))
      {
        if (data.CreatedBy == null)
        {
          if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
          {
            Core.Model.Security.SecurityProvenance __createdByModel = null;
            __createdByModel = data.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy", loadFast: false);
            if (__createdByModel != null)
            {
              data.CreatedBy = __createdByModel;
              context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
            }
            else context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
      }
      // The obsoleter provenance uses the same gate with ObsoletedByKey and fills ObsoletedBy when
      // the load succeeds.
      if (context.ShouldSerialize("obsoletedByModel"))
      {
        if (data.ObsoletedBy == null)
        {
          if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
          {
            Core.Model.Security.SecurityProvenance __obsoletedByModel = null;
            __obsoletedByModel = data.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy", loadFast: false);
            if (__obsoletedByModel != null)
            {
              data.ObsoletedBy = __obsoletedByModel;
              context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
            }
            else context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
          }
        }
        else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
      }
      // The plain createdBy and obsoletedBy keys come after their model forms. This is the reverse
      // of the concept fields, where keys are written before models.
      if (context.ShouldSerialize("createdBy"))
      {
        if (!data.CreatedByKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
      }
      if (context.ShouldSerialize("obsoletedBy"))
      {
        if (!data.ObsoletedByKey.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
      }
      // The transaction's own key is written near the end. The force-load and miss-registration
      // calls above read data.Key whether or not id itself is allowed.
      if (context.ShouldSerialize("id"))
      {
        if (!data.Key.HasValue) { }
        else
          context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
      }
      // BatchOperation has no missing state, so it is always written when the context allows it.
      if (context.ShouldSerialize("operation"))
      {
        context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
      }
    }

    /// <summary>
    /// Each formatter instance has its own binder, created with the instance. Deserialize uses it
    /// only to turn a $type string into a Type.
    /// </summary>
    private ModelSerializationBinder m_binder = new ModelSerializationBinder();

    /// <summary>
    /// Builds a new FinancialTransaction from the reader. The reader may be positioned on the
    /// object's StartObject or on a token inside the object, and the method returns when the
    /// matching EndObject is read. The asType argument is not consulted by this method.
    /// </summary>
    public object Deserialize(Newtonsoft.Json.JsonReader r, Type asType, JsonSerializationContext context)
    {
      // Properties absent from the JSON keep whatever values the FinancialTransaction constructor
      // gives them.
      Core.Model.Acts.FinancialTransaction retVal = new Core.Model.Acts.FinancialTransaction();
      // propertyDepth is the depth at which the closing EndObject of this object will appear. When
      // entered on StartObject, that token's depth is already the right one.
      var propertyDepth = r.Depth;
      // When entered on a token inside the object, the depth is one level deeper than the braces,
      // so it is reduced by one. For example, entered on StartObject at depth 0, the closing brace
      // is at depth 0. Entered through the $type hand-off on a value at depth 1, the value becomes
      // 0, which matches the same closing brace.
      if (r.TokenType != JsonToken.StartObject) propertyDepth--;
      // v is reused by every property case and always reassigned before it is checked.
      object v = null;
      // Each iteration expects a PropertyName token. Every case leaves the reader on the last
      // token of that property's value, so the next Read lands on the next name or on the closing
      // brace.
      while (r.Read())
      {
        switch (r.TokenType)
        {
          case JsonToken.PropertyName:
            switch ((String)r.Value)
            {
              case "$type":
                // ReadAsString advances the reader onto the $type value and returns it as a
                // string, which the binder resolves to a Type.
                var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                // Only an exact match keeps reading here. A subclass or any other bound type is
                // handed to the formatter that the context returns for it.
                if (type != typeof(Core.Model.Acts.FinancialTransaction))
                {
                  var fmtr = context.JsonContext.GetFormatter(type);
                  // The delegate continues from the $type value and reads to the end of the
                  // object. Any properties this method had already read into retVal are discarded.
                  // The cast throws InvalidCastException if the delegate returns something that is
                  // not a FinancialTransaction.
                  return (Core.Model.Acts.FinancialTransaction)fmtr.Deserialize(r, type, context);
                }
                // When the bound type is FinancialTransaction itself, the $type value has already
                // been consumed, and reading goes on with the next property.
                break;
              case "amount":
                // Moves the reader from the property name onto its value, so that ReadElementUtil
                // starts on the value token.
                r.Read();
                // Each element is read with a child context that carries the property name, the
                // shared JsonContext, the object being built and the parent context.
                v = context.JsonContext.ReadElementUtil(r, typeof(decimal?), new JsonSerializationContext("amount", context.JsonContext, retVal, context));
                // A null result leaves the property at its default. A JSON null and an explicit
                // absence therefore end in the same state.
                if (v != null)
                  retVal.Amount = (decimal?)v;
                break;
              case "currency":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("currency", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CurrencyKey = (Guid?)v;
                break;
              case "currencyModel":
                r.Read();
                // A currency model read here is stored as given. No check is made that its key
                // matches a currency key read elsewhere in the same object.
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("currencyModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Currency = (Core.Model.DataTypes.Concept)v;
                break;
              case "creditExchange":
                r.Read();
                // The cast unboxes the result, so it succeeds only if ReadElementUtil returns a
                // boxed float. A boxed double or decimal would throw InvalidCastException.
                v = context.JsonContext.ReadElementUtil(r, typeof(float), new JsonSerializationContext("creditExchange", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CreditExchangeRate = (float)v;
                break;
              case "debitExchange":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(float), new JsonSerializationContext("debitExchange", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.DebitExchangeRate = (float)v;
                break;
              case "isNegated":
                r.Read();
                // For the bool flag, a null result keeps the constructor default instead of
                // forcing false.
                v = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.IsNegated = (bool)v;
                break;
              case "template":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.TemplateKey = (Guid?)v;
                break;
              case "templateModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Template = (Core.Model.DataTypes.TemplateDefinition)v;
                break;
              case "actTime":
                r.Read();
                // Times are read as strings into the Xml-form properties, and this method does no
                // date parsing.
                v = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ActTimeXml = (String)v;
                break;
              case "startTime":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.StartTimeXml = (String)v;
                break;
              case "stopTime":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.StopTimeXml = (String)v;
                break;
              case "classConcept":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ClassConceptKey = (Guid?)v;
                break;
              case "moodConcept":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.MoodConceptKey = (Guid?)v;
                break;
              case "reasonConcept":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ReasonConceptKey = (Guid?)v;
                break;
              case "obsoletionReason":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletionReasonKey = (Guid?)v;
                break;
              case "statusConcept":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.StatusConceptKey = (Guid?)v;
                break;
              case "typeConcept":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.TypeConceptKey = (Guid?)v;
                break;
              case "classConceptModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ClassConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "moodConceptModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.MoodConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "reasonConceptModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ReasonConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "obsoletionReasonModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletionReasonConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "statusConceptModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.StatusConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "typeConceptModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.TypeConcept = (Core.Model.DataTypes.Concept)v;
                break;
              case "identifier":
                r.Read();
                // Collections replace any existing list on the new object wholesale. Repeated
                // identifier properties in one JSON object mean that the last one read wins.
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Identifiers = (List<Core.Model.DataTypes.ActIdentifier>)v;
                break;
              case "relationship":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Relationships = (List<Core.Model.Acts.ActRelationship>)v;
                break;
              case "policy":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Policies = (List<Core.Model.Security.SecurityPolicyInstance>)v;
                break;
              case "extension":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Extensions = (List<Core.Model.DataTypes.ActExtension>)v;
                break;
              case "note":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Notes = (List<Core.Model.DataTypes.ActNote>)v;
                break;
              case "tag":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Tags = (List<Core.Model.DataTypes.ActTag>)v;
                break;
              case "protocol":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Protocols = (List<Core.Model.Acts.ActProtocol>)v;
                break;
              case "participation":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.Participations = (List<Core.Model.Acts.ActParticipation>)v;
                break;
              case "geo":
                r.Read();
                // The geo tag is read as a full GeoTag object and stored as is.
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.GeoTag = (Core.Model.DataTypes.GeoTag)v;
                break;
              case "previousVersion":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.PreviousVersionKey = (Guid?)v;
                break;
              case "version":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.VersionKey = (Guid?)v;
                break;
              case "sequence":
                r.Read();
                // The version sequence is read as a nullable Int64, so the unboxing cast expects a
                // boxed long.
                v = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.VersionSequence = (Int64?)v;
                break;
              case "creationTimeModel":
                r.Read();
                // CreationTime is a non-nullable DateTimeOffset here, while obsoletionTimeModel
                // below is read as nullable.
                v = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CreationTime = (DateTimeOffset)v;
                break;
              case "creationTime":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CreationTimeXml = (String)v;
                break;
              case "obsoletionTimeModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletionTime = (DateTimeOffset?)v;
                break;
              case "obsoletionTime":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletionTimeXml = (String)v;
                break;
              case "createdByModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CreatedBy = (Core.Model.Security.SecurityProvenance)v;
                break;
              case "obsoletedByModel":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletedBy = (Core.Model.Security.SecurityProvenance)v;
                break;
              case "createdBy":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.CreatedByKey = (Guid?)v;
                break;
              case "obsoletedBy":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.ObsoletedByKey = (Guid?)v;
                break;
              case "id":
                r.Read();
                v = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                // The object's own key is read like any other property and can appear anywhere in
                // the JSON. The order of properties does not matter apart from $type.
                if (v != null)
                  retVal.Key = (Guid?)v;
                break;
              case "operation":
                r.Read();
                // The batch operation is read as a BatchOperationType enum value and unboxed to
                // that exact type.
                v = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                if (v != null)
                  retVal.BatchOperation = (Core.Model.DataTypes.BatchOperationType)v;
                break;
              default:
                // Skip on a PropertyName moves past its whole value, including nested objects and
                // arrays. An unknown property is therefore ignored without breaking the depth
                // check.
                r.Skip();
                break;
            }
            // Ends the handling of a PropertyName token so that the loop reads the next token.
            break;

          default:
            // Only the closing brace at the expected depth ends the object normally. Any other
            // token outside a property, such as a stray value or an EndObject at the wrong depth,
            // raises JsonSerializationException.
            if (r.TokenType == JsonToken.EndObject && r.Depth == propertyDepth)
              return retVal;
            else
              throw new JsonSerializationException("JSON in invalid state");
        }
      }
      // If the input ends before the matching EndObject, the partly filled object is returned
      // without an error.
      return retVal;
    }

    /// <summary>
    /// Always returns null whatever it is given, so this type has no simple-value form to convert
    /// from.
    /// </summary>
    public object FromSimpleValue(object o)
    {
      return null;
    }

    public object GetSimpleValue(object o)
    {
      return null;
    }
  }
}
