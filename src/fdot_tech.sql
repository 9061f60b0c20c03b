-- The schema of fdot_tech.mdb, the tables and columns that BLL/DB.cs reads, with no rows.
CREATE TABLE market_availabilities (ID INTEGER PRIMARY KEY, description TEXT);
CREATE TABLE deployments (id INTEGER PRIMARY KEY, deployment_name TEXT, description TEXT, keywords TEXT, market_availability_id INTEGER, is_vendor BIT, document_name TEXT);
CREATE TABLE tech_categories (id INTEGER PRIMARY KEY, description TEXT, image_name TEXT);
CREATE TABLE tech_placement (id INTEGER PRIMARY KEY, description TEXT);
CREATE TABLE foundational_elements (id INTEGER PRIMARY KEY, description TEXT);
CREATE TABLE tech_components (id INTEGER PRIMARY KEY, description TEXT);
CREATE TABLE deployment_tech_categories (deployment_id INTEGER, tech_category_id INTEGER);
CREATE TABLE deployment_tech_placements (deployment_id INTEGER, tech_placement_id INTEGER);
CREATE TABLE deployment_foundational_elements (deployment_id INTEGER, foundational_element_id INTEGER);
CREATE TABLE deployment_tech_components (deployment_id INTEGER, tech_component_id INTEGER);
CREATE TABLE deployment_sources (deployment_id INTEGER, link TEXT, source_description TEXT);
-- Each deployment's badges: the image of every tech category it is linked to.
CREATE VIEW vwDeploymentImages AS
SELECT dtc.deployment_id AS ID, tc.image_name AS ImageName
FROM deployment_tech_categories dtc INNER JOIN tech_categories tc ON dtc.tech_category_id = tc.id;
