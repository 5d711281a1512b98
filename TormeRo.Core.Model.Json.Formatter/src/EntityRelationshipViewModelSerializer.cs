/*
 * Converts EntityRelationship objects to and from JSON for the view-model JSON formatter.
 * Serialize writes each property only when the serialization context allows it. A related model
 * comes either from the object itself or, when the context asks for a forced load and a key is
 * present, from a property load that is stored back on the object; an empty load is recorded as a
 * miss. Deserialize walks the property tokens of one JSON object, reads each value through the
 * shared JSON context and hands off to another formatter when "$type" names a different type. The
 * binder field is used only by Deserialize, to resolve "$type".
 */
using Newtonsoft.Json;
using TormeRo.Core;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// A serializer for writing and reading objects as JSON
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class EntityRelationshipViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Handles the type
		/// </summary>
		public Type HandlesType { get { return typeof (TormeRo.Core.Model.Entities.EntityRelationship); } }
		// Model binder
		private ModelSerializationBinder m_binder = new ModelSerializationBinder ();



		/// <summary>
		/// Serialize the specified object to the specified JSON writer
		/// </summary>
		public void Serialize (Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
		{
            // The null check comes before the cast, so a null input raises ArgumentNullException
            // instead of being treated as a wrong type.
            if (o == null)
                throw new ArgumentNullException(nameof(o));

			// Get object as type
			TormeRo.Core.Model.Entities.EntityRelationship obj = null;
			// Any exception from the cast, such as an InvalidCastException for a different class,
			// is wrapped in an ArgumentException that names the type received and the type
			// expected.
			try {
				obj = (TormeRo.Core.Model.Entities.EntityRelationship)o;
			} catch(Exception e) {
				throw new ArgumentException (String.Format ("Invalid type {0} provided, expected {1}", o.GetType (), typeof(TormeRo.Core.Model.Entities.EntityRelationship)), e);
			}

            // If Holder is already set, it is written as it is. If Holder is null, it is written
            // only when HolderKey has a value and the context asks for a forced load of
            // "holderModel" for this object's key. Otherwise no "holderModel" property is emitted
            // at all.
            if (context.ShouldSerialize("holderModel"))
            {
                if (obj.Holder == null)
                {
                    if (obj.HolderKey.HasValue && context.ShouldForceLoad("holderModel", obj.Key))
                    {
                        // Loaded entities (holder, target and source) pass through
                        // ApplyPrivacyPolicies before they are used. The concept loads further
                        // down do not.
                        var _tempholderModel = obj.LoadProperty<TormeRo.Core.Model.Entities.Entity>("Holder").ApplyPrivacyPolicies();
                        if (_tempholderModel != null)
                        {
                            // The loaded value is assigned back onto the object being serialized,
                            // so serializing has the side effect of filling in this navigation
                            // property.
                            obj.Holder = _tempholderModel;
                            context.JsonContext.WritePropertyUtil(w, "holderModel", obj.Holder, context, false);
                        }
                        else
                            context.RegisterMissTarget("holderModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "holderModel", obj.Holder, context, false);
            }
            // Each empty branch in this method means that a null or missing value is left out of
            // the output entirely, rather than being written as a JSON null.
            if (context.ShouldSerialize("externId"))
            {
                if (obj.ExternalKey == null)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "externId", obj.ExternalKey, context, false);
            }
            if (context.ShouldSerialize("holder"))
            {
                if (!obj.HolderKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "holder", obj.HolderKey, context, false);
            }
            if (context.ShouldSerialize("negationInd"))
            {
                if (!obj.NegationIndicator.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "negationInd", obj.NegationIndicator, context, false);
            }
            if (context.ShouldSerialize("strength"))
            {
                if (!obj.Strength.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "strength", obj.Strength, context, false);
            }
            if (context.ShouldSerialize("quantity"))
            {
                if (!obj.Quantity.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "quantity", obj.Quantity, context, false);
            }
            // Uses the same force-load pattern as "holderModel", loading a Concept for
            // RelationshipType, with no privacy step.
            if (context.ShouldSerialize("relationshipTypeModel"))
            {
                if (obj.RelationshipType == null)
                {
                    if (obj.RelationshipTypeKey.HasValue && context.ShouldForceLoad("relationshipTypeModel", obj.Key))
                    {
                        var _temprelationshipTypeModel = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("RelationshipType");
                        if (_temprelationshipTypeModel != null)
                        {
                            obj.RelationshipType = _temprelationshipTypeModel;
                            context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", obj.RelationshipType, context, false);
                        }
                        else
                            context.RegisterMissTarget("relationshipTypeModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", obj.RelationshipType, context, false);
            }
            if (context.ShouldSerialize("relationshipType"))
            {
                if (!obj.RelationshipTypeKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "relationshipType", obj.RelationshipTypeKey, context, false);
            }
            // Uses the same force-load pattern for RelationshipRole, keyed on RelationshipRoleKey.
            if (context.ShouldSerialize("relationshipRoleModel"))
            {
                if (obj.RelationshipRole == null)
                {
                    if (obj.RelationshipRoleKey.HasValue && context.ShouldForceLoad("relationshipRoleModel", obj.Key))
                    {
                        var _temprelationshipRoleModel = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("RelationshipRole");
                        if (_temprelationshipRoleModel != null)
                        {
                            obj.RelationshipRole = _temprelationshipRoleModel;
                            context.JsonContext.WritePropertyUtil(w, "relationshipRoleModel", obj.RelationshipRole, context, false);
                        }
                        else
                            context.RegisterMissTarget("relationshipRoleModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationshipRoleModel", obj.RelationshipRole, context, false);
            }
            if (context.ShouldSerialize("relationshipRole"))
            {
                if (!obj.RelationshipRoleKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "relationshipRole", obj.RelationshipRoleKey, context, false);
            }
            // Uses the same force-load pattern for Classification, keyed on ClassificationKey.
            if (context.ShouldSerialize("classificationModel"))
            {
                if (obj.Classification == null)
                {
                    if (obj.ClassificationKey.HasValue && context.ShouldForceLoad("classificationModel", obj.Key))
                    {
                        var _tempclassificationModel = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Classification");
                        if (_tempclassificationModel != null)
                        {
                            obj.Classification = _tempclassificationModel;
                            context.JsonContext.WritePropertyUtil(w, "classificationModel", obj.Classification, context, false);
                        }
                        else
                            context.RegisterMissTarget("classificationModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classificationModel", obj.Classification, context, false);
            }
            if (context.ShouldSerialize("classification"))
            {
                if (!obj.ClassificationKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "classification", obj.ClassificationKey, context, false);
            }
            // Uses the same force-load pattern for TargetEntity, with the loaded entity passed
            // through ApplyPrivacyPolicies.
            if (context.ShouldSerialize("targetModel"))
            {
                if (obj.TargetEntity == null)
                {
                    if (obj.TargetEntityKey.HasValue && context.ShouldForceLoad("targetModel", obj.Key))
                    {
                        var _temptargetModel = obj.LoadProperty<TormeRo.Core.Model.Entities.Entity>("TargetEntity").ApplyPrivacyPolicies();
                        if (_temptargetModel != null)
                        {
                            obj.TargetEntity = _temptargetModel;
                            context.JsonContext.WritePropertyUtil(w, "targetModel", obj.TargetEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("targetModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "targetModel", obj.TargetEntity, context, false);
            }
            if (context.ShouldSerialize("target"))
            {
                if (!obj.TargetEntityKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "target", obj.TargetEntityKey, context, false);
            }
            // ModifiedOn has no null or HasValue check, so it is written whenever the context
            // allows it.
            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context, false);
            }
            // JSON properties appear in the order of these blocks. Here the "source" key comes
            // before "sourceModel", the reverse of the model-then-key order used for the other
            // pairs.
            if (context.ShouldSerialize("source"))
            {
                if (!obj.SourceEntityKey.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "source", obj.SourceEntityKey, context, false);
            }
            // Uses the same force-load pattern for SourceEntity, keyed on SourceEntityKey.
            if (context.ShouldSerialize("sourceModel"))
            {
                if (obj.SourceEntity == null)
                {
                    if (obj.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", obj.Key))
                    {
                        var _tempsourceModel = obj.LoadProperty<TormeRo.Core.Model.Entities.Entity>("SourceEntity").ApplyPrivacyPolicies();
                        if (_tempsourceModel != null)
                        {
                            obj.SourceEntity = _tempsourceModel;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);
            }
            if (context.ShouldSerialize("id"))
            {
                if (!obj.Key.HasValue)
                    { }
                else 
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }
            if (context.ShouldSerialize("operation"))
            {
                // BatchOperation is written whenever the context allows it, with no value check.
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }
		}

		/// <summary>
		/// Deserialize the specified JSON
		/// </summary>
		public object Deserialize (Newtonsoft.Json.JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Properties absent from the JSON keep whatever values the EntityRelationship
			// constructor gives them.
			var retVal = new TormeRo.Core.Model.Entities.EntityRelationship();

			// Advance past start object
			int objectDepth = r.Depth;
			// objectDepth is the depth of the EndObject that closes this object. If the reader
			// sits on StartObject at depth 0, the closing EndObject is also at depth 0. If the
			// reader is already inside the object, for example on a property at depth 1,
			// subtracting one gives 0 again.
			if(r.TokenType != JsonToken.StartObject)
				objectDepth--;
            // tValue is reused by every case. It is overwritten on each read and tested only
            // straight after that read.
            Object tValue = null;
			// Each iteration expects either a property name or the EndObject at objectDepth.
			// Because every case consumes its whole value, the next Read lands on the next
			// property or on the closing brace. Any other token raises a
			// JsonSerializationException.
			while (r.Read ()) {
				if (r.TokenType == JsonToken.PropertyName)
					switch (r.Value as String) {
                        // "$type" should come first. If it names another type, anything already
                        // read into retVal is discarded and the rest of the object is read by that
                        // type's formatter.
                        case "$type":
                            // The binder resolves the type name against the model assembly name
                            // given here. The other formatter's result is cast to
                            // EntityRelationship, so the bound type must be EntityRelationship or
                            // derive from it.
                            Type retValType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (retValType != typeof(TormeRo.Core.Model.Entities.EntityRelationship))
                                return (TormeRo.Core.Model.Entities.EntityRelationship)context.JsonContext.GetFormatter(retValType).Deserialize(r, retValType, context);
                            break;
						case "holderModel":
                            // Moves from the property name onto its value token, which
                            // ReadElementUtil expects as its starting position.
                            r.Read();
							// A child context is created for each property. It carries the
							// property name and has retVal as its parent, so nested formatters can
							// see the object being built.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("holderModel", context.JsonContext, retVal, context));
							// A null result leaves Holder unchanged, so an explicit JSON null
							// cannot clear a value set by the constructor.
							if(tValue != null) 
							    retVal.Holder = (TormeRo.Core.Model.Entities.Entity)tValue;

							break;
						case "externId":
                            r.Read();
							// Reads a string and assigns it only when it is not null.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.ExternalKey = (String)tValue;

							break;
						case "holder":
                            r.Read();
							// Reads a nullable Guid. As in the other cases, only a non-null result
							// overwrites HolderKey.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("holder", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.HolderKey = (System.Guid?)tValue;

							break;
						case "negationInd":
                            r.Read();
							// Reads a nullable Boolean for NegationIndicator.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Boolean?), new JsonSerializationContext("negationInd", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.NegationIndicator = (System.Boolean?)tValue;

							break;
						case "strength":
                            r.Read();
							// Reads a nullable Double for Strength.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Double?), new JsonSerializationContext("strength", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.Strength = (System.Double?)tValue;

							break;
						case "quantity":
                            r.Read();
							// Reads a nullable Int32 for Quantity.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Int32?), new JsonSerializationContext("quantity", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.Quantity = (System.Int32?)tValue;

							break;
						case "relationshipTypeModel":
                            r.Read();
							// Reads a full Concept object for RelationshipType. The separate
							// "relationshipType" property sets only the key, and neither property
							// is checked against the other.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("relationshipTypeModel", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.RelationshipType = (TormeRo.Core.Model.DataTypes.Concept)tValue;

							break;
						case "relationshipType":
                            r.Read();
							// Reads the key form of the relationship type.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("relationshipType", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.RelationshipTypeKey = (System.Guid?)tValue;

							break;
						case "relationshipRoleModel":
                            r.Read();
							// Reads a full Concept for RelationshipRole.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("relationshipRoleModel", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.RelationshipRole = (TormeRo.Core.Model.DataTypes.Concept)tValue;

							break;
						case "relationshipRole":
                            r.Read();
							// Reads the key form of the relationship role.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("relationshipRole", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.RelationshipRoleKey = (System.Guid?)tValue;

							break;
						case "classificationModel":
                            r.Read();
							// Reads a full Concept for Classification.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classificationModel", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.Classification = (TormeRo.Core.Model.DataTypes.Concept)tValue;

							break;
						case "classification":
                            r.Read();
							// Reads the key form of the classification.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("classification", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.ClassificationKey = (System.Guid?)tValue;

							break;
						case "targetModel":
                            r.Read();
							// Reads a full Entity for TargetEntity.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("targetModel", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.TargetEntity = (TormeRo.Core.Model.Entities.Entity)tValue;

							break;
						case "target":
                            r.Read();
							// Reads the key form of the target entity.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("target", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.TargetEntityKey = (System.Guid?)tValue;

							break;
						case "source":
                            r.Read();
							// Reads the key form of the source entity.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.SourceEntityKey = (System.Guid?)tValue;

							break;
						case "sourceModel":
                            r.Read();
							// Reads a full Entity for SourceEntity.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
							if(tValue != null) 
							    retVal.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tValue;

							break;
						case "id":
                            r.Read();
							// Reads the object's own key.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if(tValue != null) 
							    ((TormeRo.Core.Model.Entities.EntityRelationship)retVal).Key = (System.Guid?)tValue;

							break;
						case "operation":
                            r.Read();
							// Reads the batch operation value. Because the cast is to the type
							// itself, any non-null result must already be a BatchOperationType.
							tValue =  context.JsonContext.ReadElementUtil(r, typeof (TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if(tValue != null) 
							    ((TormeRo.Core.Model.Entities.EntityRelationship)retVal).BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;

							break;
						default:
							// Skip on a property name consumes the whole value, including nested
							// objects or arrays, so the loop stays on property boundaries for
							// unknown names.
							r.Skip();
							break;

					}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == objectDepth)
						return retVal;
				else
						throw new JsonSerializationException("JSON in invalid state");
			}

			// This is reached only when the reader runs out of tokens before the closing
			// EndObject. The partly filled object is returned without an error.
			return retVal;
		}

		/// <summary>
		/// Not simple
		/// </summary>
		public object FromSimpleValue (object o)
		{
			// EntityRelationship has no simple scalar form, so conversion from a simple value
			// always yields null.
			return null;
		}

		/// <summary>
		/// Not simple type
		/// </summary>
		public object GetSimpleValue (object o)
		{
			// Likewise, no simple value is produced for this type, and callers receive null.
			return null;
		}
	}
}
